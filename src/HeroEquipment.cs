/*
 * A serializable set of sprites, one for each body part its fields name.
 */
using UnityEngine;

[System.Serializable]
public class HeroEquipment
{
    public Sprite head, neck, body,
        lengan_left, arm_left, hand_left,
        lengan_right, arm_right, hand_right,
        leg_left, knee_left, shoes_left,
        leg_right, knee_right, shoes_right;
}
