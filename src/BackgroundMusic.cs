/*
 * Drives the scene's music AudioSource. It is disabled when music is off, and its volume is music
 * volume times master volume, halved.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

    AudioSource asc;

    void Start()
    {
        asc = GetComponent<AudioSource>();
        if(!SoundManager.music_allowed)
        {
            asc.enabled = false;
        }
        AdjustVolume();
    }

    public void Enable()
    {
        asc.enabled = true;
    }

    public void Desable()
    {
        // Desable and AdjustVolume may run before Start (AudioManager.Win calls Desable), so Start
        // runs first to fetch the source.
        if (asc == null)
        {
            Start();
        }
        asc.enabled = false;
        asc.Stop();
    }

    public void AdjustVolume()
    {
        if (asc == null)
        {
            Start();
        }
        // For example, 1 × 0.8 × 0.5 gives 0.4.
        asc.volume = SoundManager.music_volume * SoundManager.all_volume * 0.5f;
    }
}
