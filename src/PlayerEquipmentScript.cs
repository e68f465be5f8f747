using UnityEngine;

public class PlayerEquipmentScript : MonoBehaviour
{
    // Indices into the hero's equipment_hero_armor and equipment_hero_weapon.
    public int equipment_armor, equipment_weapon;
}
