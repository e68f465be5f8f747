/*
 * Plays sound effects through one shared AudioSource, reached through the static Instance; each
 * Play method fires its one clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource audio_source;
    public AudioClip throw_weapon, thor_get_hit, bulk_get_hit, thor_die, bulk_die, parry_weapon, jump_effect;

    void Awake()
    {
        // Instance points at whichever SoundManager last ran Awake.
        Instance = this;
    }

    public void PlayThrowWeapon()
    {
        // PlayOneShot lets clips overlap, so a hit sound does not cut off a throw sound that is
        // still playing.
        audio_source.PlayOneShot(throw_weapon);
    }

    public void PlayThorGetHit()
    {
        audio_source.PlayOneShot(thor_get_hit);
    }

    public void PlayBulkGetHit()
    {
        audio_source.PlayOneShot(bulk_get_hit);
    }

    public void PlayThorDie()
    {
        audio_source.PlayOneShot(thor_die);
    }

    public void PlayBulkDie()
    {
        audio_source.PlayOneShot(bulk_die);
    }

    public void PlayParryWeapon()
    {
        audio_source.PlayOneShot(parry_weapon);
    }

    public void PlayJumpEffect()
    {
        audio_source.PlayOneShot(jump_effect);
    }
}
