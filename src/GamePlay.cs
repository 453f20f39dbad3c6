/*
 * Hosts menu buttons that each open a named dialog. It plays the "show" animation once after Show
 * first sets the saved "shown" flag, waiting until no dialog is open and tutorial mode is off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour
{
    static GamePlay me;
    public Animator anim;
    public static bool request_show;

    void Awake()
    {
        me = this;
        request_show = false;
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(()=>
        {
            Dialog.Open("Setting");
        });
    }

    public void ProfileSetting()
    {
        Dialog.Open("ProfileSetting");
    }

    public void Quest()
    {
        Dialog.Open("Quest");
    }

    public void Rank()
    {
        Dialog.Open("Rank");
    }

    public void GetDiamond()
    {
        Dialog.Open("VideoReward2");
    }

    /// <summary>
    /// Only a call made while the flag is absent requests the animation. hide removes the flag, so
    /// a later Show fires again.
    /// </summary>
    public static void Show()
    {
        if(!Database.Is("shown"))
        {
            Database.Set("shown" , true);
            request_show = true;
        }        
    }

    void Update()
    {
        // request_show is static and reset in Awake, so a request made before this instance awakes
        // is dropped.
        if(request_show && Dialog.isOpen == false && !Spider.tutorial_mode)
        {
            request_show = false;
            anim.SetTrigger("show");
        }
    }

    public static void hide()
    {
        Database.Delete("shown");
    }
}
