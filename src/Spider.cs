/*
 * Runs a visitor that plays its get animation on a random timer, waits ten seconds to be tapped
 * and leaves unless Reward claims it first, after which one of two reward dialogs opens. The
 * arrival timer pauses while a tutorial or dialog is open, and a one-time hint shows after arrival
 * until the spider key is saved.
 */
using UnityEngine;

public class Spider : MonoBehaviour {
    public Animator anim;
    public float get_timer;
    public float back_timer;
    public GameObject g;
    bool is_active;

    public static bool tutorial_mode;
    // Use this for initialization
    void Start()
    {
        tutorial_mode = false;
        // With int arguments Random.Range picks a whole number from 60 to 79, so visits come every
        // 60 to 79 seconds of unpaused time.
        get_timer = Random.Range(60, 80);
    }

    // Update is called once per frame
    void Update () {
		if(get_timer>0)
        {
            if(!TutorialHandler.active && !Dialog.isOpen)
            {
                get_timer -= Time.deltaTime;
                if (get_timer <= 0)
                {
                    Get();
                }
            }
            
        }

        if (back_timer > 0)
        {
            // The leave countdown stops while the hint is shown, so the spider stays until tapped.
            if (!tutorial_mode)
            {
                back_timer -= Time.deltaTime;
                if (back_timer <= 0)
                {
                    back();
                }
            }
        }

        // Hides the hint object while a dialog is open and shows it again afterwards; is_active
        // avoids calling SetActive every frame.
        if(tutorial_mode)
        {
            if(Dialog.isOpen)
            {
                if (is_active)
                {
                    is_active = false;
                    g.SetActive(false);
                }
            }
            else
            {
                if (!is_active)
                {
                    is_active = true;
                    g.SetActive(true);
                }
            }
        }
	}

    void Get()
    {
        // claimed is reset for each visit, so back and SetTutorial see only a tap made during this
        // one.
        claimed = false;
        anim.SetTrigger("get");

        tutorial_mode = false;
        
        // The hint appears two seconds after arrival if the spider is not tapped by then, and only
        // until the spider key has been saved once.
        Invoke("SetTutorial", 2);
        back_timer = 10;
    }

    void SetTutorial()
    {
        if(!Database.Is("spider") && !claimed)
        {
            tutorial_mode = true;
            g.SetActive(true);
            is_active = true;
        }
    }

    void back()
    {
        // A claimed visit skips leaving; Reward has already rearmed get_timer.
        if (!claimed)
        {
            anim.SetTrigger("back");
            get_timer = Random.Range(60, 80);

            AdController.me.ShowInterstitialLater(2);
        }
    }

    bool claimed;

    bool toogle;
    public void Reward()
    {
        if (tutorial_mode)
        {
            tutorial_mode = false;
            
            Database.Set("spider", true);
            g.SetActive(false);
            is_active = false;
        }

        claimed = true;
        get_timer = Random.Range(60, 80);
        anim.SetTrigger("reward");

        AudioManager.Tap();

        Invoke("Show", 2);
    }

    /// <summary>
    /// Alternates between the two reward dialogs on successive claims, per instance.
    /// </summary>
    void Show()
    {
        if(!toogle)
        {
            toogle = true;
            Dialog.Open("VideoReward");
        }
        else
        {
            toogle = false;
            Dialog.Open("VideoReward3");
        }
        
    }
}
