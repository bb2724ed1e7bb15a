/*
 * Holds the sound sources in sfx and exposes the most recently woken instance statically; Play and
 * Stop skip null sources.
 */
using UnityEngine;

public class s_Audio : MonoBehaviour
{
    public static s_Audio instance = null;

    public TSfxNames sfx;

    void Awake()
    {
        instance = this;
    }

    public void PlaySfx(AudioSource iSource)
    {
        if (iSource != null)
            iSource.Play();
    }

    public void StopSfx(AudioSource iSource)
    {
        if (iSource != null)
            iSource.Stop();
    }
}
