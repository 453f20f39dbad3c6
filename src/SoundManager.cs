/*
 * Drives one toggle button, and optionally a volume slider, for all sound, music or effects, as
 * selected by sound_type. On/off state lives in Database under Sound, Music and Fx, where 0 means
 * on and any other value reads as off. The static flags and AudioListener.pause follow those keys
 * only when SetAll, SetMusic or SetFx runs, so each toggle writes its key first and then calls the
 * matching Set method. Volumes are stored as floats defaulting to 1 and pushed to the
 * BackgroundMusic and AudioManager found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class SoundManager : MonoBehaviour {


    public enum SoundType { all, music , fx };
    /// <summary>
    /// Shared by all instances; these match the Music and Fx keys only after SetMusic or SetFx has
    /// run.
    /// </summary>
    public static bool music_allowed = true;
    
    public static bool fx_allowed = true;

    /// <summary>
    /// These start at 1 and change only through the Set*Volume methods, that is, from a slider.
    /// </summary>
    public static float music_volume = 1.0f;
    public static float fx_volume = 1.0f;
    public static float all_volume = 1.0f;

    public Sprite off;
    Image image;
    Sprite on;
    public SoundType sound_type;
    public GameObject slider;
    public Slider volume;
    // Use this for initialization
    void Awake () {

        if (slider != null)
        {
            // The listener is added before the stored volume is loaded below, so restoring a
            // different value fires SetVolume, which saves it back and reapplies it to the playing
            // sources.
            volume = slider.GetComponent<Slider>();
            volume.onValueChanged.AddListener(delegate { SetVolume(); });
        }
            


        this.GetComponent<Button>().onClick.AddListener(delegate { SwitchSound(); });
        image = GetComponent<Image>();

        // The starting sprite is kept as the on image; this must run before any Off call below
        // replaces it.
        on = image.sprite;

		switch(sound_type)
        {
            case SoundType.all:

                

                // At startup only the off state needs applying, since the button already shows on;
                // the static state is synced before the Off call.
                if (!AllSound())
                {
                    SetAll();
                    AllOff();
                }

                GetAllVolume();
                break;
            case SoundType.music:

                

                if (!MusicSound())
                {
                    SetMusic();
                    MusicOff();
                }

                GetMusicVolume();

                break;
            case SoundType.fx:

                

                if (!FxSound())
                {
                    SetFx();
                    FxOff();
                }

                GetSoundVolume();
                break;
        }

    }
    public void SwitchSound()
    {
        switch (sound_type)
        {
            case SoundType.all:

                // Flips the stored key, then SetAll reads it back to pause or resume the listener,
                // so the Set call must come after the toggle.
                if(AllSound())
                {
                    AllOff();
                    
                }
                else
                {
                    AllOn();
                }

                SetAll();
                break;
            case SoundType.music:

                if (MusicSound())
                {
                    MusicOff();
                    
                }
                else
                {
                    MusicOn();
                }

                SetMusic();
                break;
            case SoundType.fx:

                if (FxSound())
                {
                    FxOff();
                    
                }
                else
                {
                    FxOn();
                }

                SetFx();
                break;
        }

        AudioManager.Tap();
    }

    public void SetVolume()
    {

        switch (sound_type)
        {
            case SoundType.all:
                SetAllVolume();
                break;
            case SoundType.music:
                SetMusicVolume();
                break;
            case SoundType.fx:
                SetSoundVolume();
                break;
        }


            
    }

    /// <summary>
    /// Pauses all audio through AudioListener.pause whenever the Sound key is not 0.
    /// </summary>
    public static void SetAll()
    {
	
		if(!AllSound())
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }

    public void AllOn()
    {
        Database.SetLong("Sound", 0);
        image.sprite = on;
        if (slider != null) slider.SetActive(true);
    }

    public void SetAllVolume()
    {
        // The slider value is saved and cached in the static before the sources are told to reread
        // it.
        Database.SetFloat("all_volume", volume.value);
        all_volume = volume.value;
        AdjustAllVolume();
    }


    public void SetMusicVolume()
    {
        Database.SetFloat("music_volume", volume.value);
        music_volume = volume.value;
        AdjustMusic();
    }

    public void SetSoundVolume()
    {
        Database.SetFloat("sound_volume", volume.value);
        fx_volume = volume.value;
        AdjustSound();
    }
    public void GetAllVolume()
    {
        if(volume!=null)
            volume.value = Database.GetFloat("all_volume", 1);
    }

    public void GetMusicVolume()
    {
        if (volume != null)
            volume.value = Database.GetFloat("music_volume", 1);
    }

    public void GetSoundVolume()
    {
        if (volume != null)
            volume.value = Database.GetFloat("sound_volume", 1);
    }


    /// <summary>
    /// Changing the overall volume refreshes both music and effects; each Adjust method looks up
    /// its target on every call and does nothing when none is in the scene.
    /// </summary>
    public void AdjustAllVolume()
    {
        AdjustMusic();
        AdjustSound();
    }

    public void AdjustMusic()
    {
        BackgroundMusic music = FindObjectOfType<BackgroundMusic>();
        if (music != null) music.AdjustVolume();
    }

    public void AdjustSound()
    {
        AudioManager fx = FindObjectOfType<AudioManager>();
        if (fx != null) fx.AdjustVolume();
    }

    public void AllOff()
    {
        Database.SetLong("Sound", 1);
        image.sprite = off;
        if (slider != null) slider.SetActive(false);
    }

    /// <summary>
    /// True only when the key reads exactly 0; for example 1, as written by AllOff, gives false.
    /// </summary>
    public static bool AllSound()
    {
        if(Database.GetLong("Sound")==0)
        {
            return true;
        }

		return false;
    }

    public static void SetMusic()
    {

        if (!MusicSound())
        {
            music_allowed = false;
        }
        else
        {
            music_allowed = true;
        }
    }

    /// <summary>
    /// Besides saving the key, music on and off act at once on a BackgroundMusic object if one is
    /// found, while the effects toggles only change the key, the sprite and the slider.
    /// </summary>
    public void MusicOn()
    {
        Database.SetLong("Music", 0);
        image.sprite = on;
        BackgroundMusic background = FindObjectOfType<BackgroundMusic>();
        if (background != null)
        {
            background.Enable();
        }

        AudioManager.Tap();
        if (slider != null) slider.SetActive(true);
    }

    public void MusicOff()
    {
        Database.SetLong("Music", 1);
        image.sprite = off;
        BackgroundMusic background = FindObjectOfType<BackgroundMusic>();
        if (background != null)
        {
            background.Desable();
        }

        AudioManager.Tap();
        if (slider != null) slider.SetActive(false);
    }

    public static bool MusicSound()
    {
        if (Database.GetLong("Music") == 0)
        {
            return true;
        }

        return false;
    }

    public static void SetFx()
    {

        if (!FxSound())
        {
            fx_allowed = false;
        }
        else
        {
            fx_allowed = true;
        }
    }

    public void FxOn()
    {
        Database.SetLong("Fx", 0);
        image.sprite = on;
        AudioManager.Tap();
        if (slider != null) slider.SetActive(true);
    }

    public void FxOff()
    {
        Database.SetLong("Fx", 1);
        image.sprite = off;
        if (slider != null) slider.SetActive(false);
    }

    public static bool FxSound()
    {
        if (Database.GetLong("Fx") == 0 )
        {
            return true;
        }

        

        return false;
    }
}
