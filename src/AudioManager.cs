/*
 * Plays one-shot sound effects and jingles through a single AudioSource on the static instance me.
 * Each static call checks the matching SoundManager flag, loads the named clip from
 * Resources/Audio and plays it only if the clip loaded. Win and Lose also stop the background
 * music first.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public static AudioManager me;

    AudioSource asc;

    void Start () {

        // Start also runs from AdjustVolume when asc is unset, so the source is added only once.
        if (asc == null)
        {
            asc = gameObject.AddComponent<AudioSource>();
            asc.playOnAwake = false;
            me = this;
        }
        else if (me != this)
        {
            Destroy(gameObject);
        }

        AdjustVolume();
    }

    public void AdjustVolume()
    {
        if (asc == null)
        {
            // AdjustVolume may be called before Start; running Start first creates the source.
            Start();
        }
        // For example, fx volume 0.5 with master volume 0.8 gives 0.4.
        asc.volume = SoundManager.fx_volume * SoundManager.all_volume;
    }

    public static void Tap()
    {
        if (!SoundManager.fx_allowed)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>("Audio/Tap");

        if (me == null)
        {
            return;
        }

        if (clip != null && me.asc != null)
        {
            me.asc.PlayOneShot(clip);
        }
    }

    public static void Win()
    {
        // Win and Lose are gated by the music setting, not the fx setting.
        if(!SoundManager.music_allowed)
        {
            return;
        }
        BackgroundMusic bg = FindObjectOfType<BackgroundMusic>();
        if (bg != null)
        {
            bg.Desable();
        }

       
        AudioClip clip = Resources.Load<AudioClip>("Audio/Win");
        if (clip != null)
        {
            me.asc.PlayOneShot(clip);
        }
    }

    public static void Lose()
    {
        if (!SoundManager.music_allowed)
        {
            return;
        }
        BackgroundMusic bg = FindObjectOfType<BackgroundMusic>();
        if (bg != null)
        {
            bg.Desable();
        }

      
        AudioClip clip = Resources.Load<AudioClip>("Audio/Lose");
        if (clip != null)
        {
            me.asc.PlayOneShot(clip);
        }
    }

    public static void Music(string clip)
    {
        if (!SoundManager.music_allowed)
        {
            return;
        }
        AudioClip vl = Resources.Load<AudioClip>("Audio/" + clip);
        if(vl != null)
        {
            me.asc.PlayOneShot(vl);
        }
    }

    public static void Fx(string clip)
    {
        if (!SoundManager.fx_allowed)
        {
            return;
        }
        AudioClip vl = Resources.Load<AudioClip>("Audio/" + clip);
        if (vl != null)
        {
            me.asc.PlayOneShot(vl);
        }
    }
}
