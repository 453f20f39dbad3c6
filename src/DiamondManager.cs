/*
 * Holds the diamond balance, saves it through Database under "diamonds", and shows it on every
 * Text tagged DiamondText. Adding diamonds saves at once but counts the shown number up over five
 * 0.1 s steps in Update. Spending updates the display at once and blinks every animator tagged
 * DiamondContainer. The static fields refer to the instance that awoke last and to the tagged
 * objects found in its Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DiamondManager : MonoBehaviour
{
    public static long diamonds;
    /// <summary>
    /// The value on screen. It lags behind diamonds while the count-up runs and equals it
    /// otherwise.
    /// </summary>
    public static long current_diamonds;
    public static Text[] showDiamonds;
    public static Animator[] container;
    public static DiamondManager me;

    float timer;
    int steps;

    void Awake()
    {
        me = this;
        // Keeps the device screen from dimming while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        diamonds = GetDiamonds();
        current_diamonds = diamonds;
        var objects = GameObject.FindGameObjectsWithTag("DiamondText");
        showDiamonds = new Text[objects.Length];
        for(var i = 0; i < objects.Length; i++)
        {
            showDiamonds[i] = objects[i].GetComponent<Text>();
        }

        objects = GameObject.FindGameObjectsWithTag("DiamondContainer");
        container = new Animator[objects.Length];
        for(var i = 0; i < objects.Length; i++)
        {
            container[i] = objects[i].GetComponent<Animator>();
        }

        for(var i = 0; i < showDiamonds.Length; i++)
        {
            showDiamonds[i].text = ItemPrice.Cash(diamonds);
        }

        // The InitDiamond flag makes the 5-diamond starter grant happen only once across sessions.
        if(Database.GetLong("InitDiamond", 0) == 0)
        {
            Database.SetLong("InitDiamond", 1);
            AddDiamonds(5);
        }
    }

    public static long GetDiamonds()
    {
        return Database.GetLong("diamonds", 0);
    }

    void Update()
    {
        if(timer > 0)
        {

            timer -= Time.deltaTime;

            if(timer <= 0)
            {
                // Each step moves the shown value by an equal share of the remaining gap, using
                // integer division. Going from 0 to 5 over 5 steps adds 5/5, then 4/4, 3/3, 2/2
                // and 1/1, giving 1, 2, 3, 4, 5.
                var c = diamonds - current_diamonds;
                c /= steps;
                current_diamonds += c;

                for(var i = 0; i < showDiamonds.Length; i++)
                {
                    showDiamonds[i] .text = ItemPrice.Cash(current_diamonds);
                }

                steps--;

                if(steps > 0)
                {
                    timer = 0.1f;
                }
                else
                {
                    // The final step snaps to the exact balance, which absorbs any remainder left
                    // by the integer division.
                    current_diamonds = diamonds;
                    for(var i = 0; i < showDiamonds.Length; i++)
                    {
                        showDiamonds[i].text = ItemPrice.Cash(current_diamonds);
                    }
                }
            }
        }
    }


    public static void AddDiamonds(long v)
    {
        diamonds += v;
        Database.SetLong("diamonds", diamonds);
        // Uses me, so a DiamondManager must have awoken before diamonds are added.
        me.steps = 5;
        me.timer = 0.1f;
    }

    /// <summary>
    /// Returns false and leaves the balance as it was when v exceeds it. The containers blink in
    /// both cases.
    /// </summary>
    public static bool GrabDiamonds(long v)
    {
        if(v <= diamonds)
        {
            diamonds -= v;
            Database.SetLong("diamonds", diamonds);
            for(var i = 0; i < showDiamonds.Length; i++)
            {
                showDiamonds[i].text = ItemPrice.Cash(diamonds);
            }

            for(var i = 0; i < container.Length; i++)
            {
                container[i].SetTrigger("Blink");
            }

            // Stops any running count-up so it cannot redraw the old, higher value over the
            // reduced balance.
            me.steps = 0;
            me.timer = 0;
            current_diamonds = diamonds;

            return true;
        }

        for(var i = 0; i < container.Length; i++)
        {
            container[i].SetTrigger("Blink");
        }

        return false;
    }

}
