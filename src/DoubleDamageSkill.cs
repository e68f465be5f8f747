using UnityEngine;

public class DoubleDamageSkill : MonoBehaviour
{
    public bool is_used, is_on_effect;
    public float power_multiplier;
    public GameObject particle_double_damage_right, particle_double_damage_left;

    // Each skill is used once a match; its effect lasts until the throw that takes it.
    public void UseSkill()
    {
        if (is_used)
        {
            return;
        }
        is_used = true;
        is_on_effect = true;
        particle_double_damage_right.SetActive(true);
        particle_double_damage_left.SetActive(true);
    }

    public void isDoneEffect()
    {
        is_on_effect = false;
        particle_double_damage_right.SetActive(false);
        particle_double_damage_left.SetActive(false);
    }
}
