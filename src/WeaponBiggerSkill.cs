/*
 * A one-use flag holder: the first UseSkill sets is_used and is_on_effect; isDoneEffect clears
 * only is_on_effect.
 */
using UnityEngine;

public class WeaponBiggerSkill : MonoBehaviour
{
    public bool is_used, is_on_effect;
    public float power_multiplier; // the weapon's scale

    public void UseSkill()
    {
        if (is_used)
        {
            return;
        }
        is_used = true;
        is_on_effect = true;
    }

    public void isDoneEffect()
    {
        is_on_effect = false;
    }
}
