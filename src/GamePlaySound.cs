/*
 * Plays game sounds through one AudioSource on this object for one-shot clips and two pools of
 * child AudioSources for hit and laser effects. Every play method returns silently when the stored
 * sound setting is off, and pooled sounds are dropped when all sources in the pool are busy.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePlaySound : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so callers reach whichever instance awoke last.
    /// </summary>
    public static GamePlaySound Instance;
    AudioSource sourcePlayer;
    List<AudioSource> hitSoundList = new List<AudioSource>();
    List<AudioSource> laserSoundList = new List<AudioSource>();

    public AudioClip ammonHitClip;
    public AudioClip clickHitClip;
    public AudioClip coinHitClip;
    public AudioClip explodeClip;
    public AudioClip shootClip;
    public AudioClip hitWallClip;
    public AudioClip shieldClip;
    public AudioClip zombieDeadClip;
    public AudioClip skillSpecialClip;

    public Transform hitSoundParent;
    public Transform laserSoundParent;

    private void Awake()
    {
        Instance = this;
        sourcePlayer = GetComponent<AudioSource>();
        // Pools are built once from the direct children. A child without an AudioSource adds a
        // null entry to the pool.
        for (int i = 0; i < hitSoundParent.childCount; i++)
        {
            hitSoundList.Add(hitSoundParent.GetChild(i).GetComponent<AudioSource>());
        }

        for (int i = 0; i < laserSoundParent.childCount; i++)
        {
            laserSoundList.Add(laserSoundParent.GetChild(i).GetComponent<AudioSource>());
        }
    }

    public void PlayOneShot(float volume, params AudioClip[] clips)
    {
        if (!GameInfo.MSound.Value)
        {
            return;
        }

        // Picks one clip uniformly, since the int overload of Random.Range excludes its upper
        // bound. An empty clip array makes the index lookup throw.
        int index = UnityEngine.Random.Range(0, clips.Length);
        var clip = clips[index];

        sourcePlayer.PlayOneShot(clip, volume);
    }

    public void PlayOneShot(params AudioClip[] clips)
    {
        if (!GameInfo.MSound.Value)
        {
            return;
        }

        int index = UnityEngine.Random.Range(0, clips.Length);
        var clip = clips[index];

        // Same random choice as the volume overload, played at PlayOneShot's default volume.
        sourcePlayer.PlayOneShot(clip);
    }

    public void PlayHitSound()
    {
        if (!GameInfo.MSound.Value)
        {
            return;
        }

        // The first idle source plays. If every source is busy, the sound is skipped, so
        // overlapping hits are capped at the pool size.
        foreach (var sound in hitSoundList)
        {
            if (!sound.isPlaying)
            {
                sound.Play();
                break;
            }
        }
    }

    public void PlayLaserSound()
    {
        if (!GameInfo.MSound.Value)
        {
            return;
        }

        // Same first-idle rule as the hit pool, applied to laser sources.
        foreach (var sound in laserSoundList)
        {
            if (!sound.isPlaying)
            {
                sound.Play();
                break;
            }
        }
    }
}
