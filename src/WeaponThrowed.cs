using UnityEngine;

public class WeaponThrowed : MonoBehaviour
{
    public float power_multiplier, base_damage;
    public char owner;
    public GameObject weapon_creator;
    public bool type_ranged_weapon;

    // The weapon or shadow passes its own hero and stops at the first other collider: a hero takes
    // the hit, the ground only ends the throw. Either way the turn passes.
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == weapon_creator)
        {
            return;
        }
        WeaponScript hero = other.GetComponent<WeaponScript>();
        if (hero != null)
        {
            hero.RecieveDamage(base_damage * power_multiplier);
        }
        Destroy(gameObject);
        GameObject.Find("GameManager").GetComponent<GameScript>().ChangeTurn();
    }
}
