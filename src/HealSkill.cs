/*
 * A one-use heal: the first UseSkill adds heal_amount to hero's health, capped at max_health (85 +
 * 30 under a cap of 100 gives 100).
 */
using UnityEngine;

public class HealSkill : MonoBehaviour
{
    public bool is_used;
    public WeaponScript hero;
    public float heal_amount;

    public void UseSkill()
    {
        if (is_used)
        {
            return;
        }
        is_used = true;
        hero.health += heal_amount;
        if (hero.health > hero.max_health)
        {
            hero.health = hero.max_health;
        }
    }
}
