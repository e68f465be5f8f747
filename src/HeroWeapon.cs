/*
 * A serializable pair of weapon sprites, one per hand.
 */
using UnityEngine;

[System.Serializable]
public class HeroWeapon
{
    public Sprite weapon_right, weapon_left;
}
