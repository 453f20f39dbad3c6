/*
 * Holds the coin balance in statics, saved under "coins", plus a lifetime total under
 * "TotalEarning". Awake gathers every text tagged CoinText and animator tagged CoinContainer,
 * shows the balance and grants 10000 coins the first time. AddCoins changes the balance at once,
 * but Update counts the shown figure up in five 0.1 s steps. GrabCoins spends only when the
 * balance covers the cost, and it sets the shown figure straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinManager : MonoBehaviour {

    public static long coins;
    public static long current_coins;
    public static Text[] showCoin;
    public static long total_coins;
    public static Animator[] container;

    public static CoinManager me;
    float timer;
    int steps;


    void Awake()
    {
        me = this;
        // Keeps the device screen from sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        coins = GetCoins();
        current_coins = coins;

        total_coins = GetTotalCoins();

        GameObject[] gb = GameObject.FindGameObjectsWithTag("CoinText");
        showCoin = new Text[gb.Length];
        for(int i=0; i<gb.Length; i++)
        {
            showCoin[i] = gb[i].GetComponent<Text>();
        }

        gb = GameObject.FindGameObjectsWithTag("CoinContainer");
        container = new Animator[gb.Length];
        for (int i = 0; i < gb.Length; i++)
        {
            container[i] = gb[i].GetComponent<Animator>();
        }

        for (int i = 0; i < showCoin.Length; i++)
        {
            showCoin[i].text = ItemPrice.Cash(coins);
        }

        // "Init" records that the starting balance was given, so it is paid only once per saved
        // profile.
        if (Database.GetLong("Init", 0) == 0)
        {
            Database.SetLong("Init", 1);
            AddCoins(10000); //Initial balance
        }
    }

    public static long GetCoins()
    {
        return Database.GetLong("coins", 0);
    }


    public static long GetTotalCoins()
    {
        return Database.GetLong("TotalEarning", 0);
    }

    public static void AddCoins(long v)
    {
        coins += v;
        Database.SetLong("coins", coins);
        // Each add restarts the five-step count from the figure currently shown.
        me.steps = 5;
        me.timer = 0.1f;
        AddTotalCoins(v);
    }

    void Update()
    {
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                // Each step closes 1/steps of the remaining gap: going from 0 to 1000 shows 200,
                // 400, 600, 800, 1000.
                long diff = coins - current_coins;
                diff /= steps;
                current_coins += diff;

                for (int i = 0; i < showCoin.Length; i++)
                {
                    showCoin[i].text = ItemPrice.Cash(current_coins);
                }

                steps--;
                if (steps > 0)
                {
                    timer = 0.1f;
                }
                else
                {
                    // The last step snaps to the exact balance, absorbing any remainder lost to
                    // integer division.
                    current_coins = coins;
                    for (int i = 0; i < showCoin.Length; i++)
                    {
                        showCoin[i].text = ItemPrice.Cash(current_coins);
                    }
                }
            }
        }
    }

    public static void AddTotalCoins(long v)
    {
        total_coins += v;
        Database.SetLong("TotalEarning", total_coins);
    }

    public static bool GrabCoins(long v)
    {
        // A cost equal to the balance is allowed and leaves 0. On failure, containers get "Active"
        // and nothing else changes.
        if (v <= coins)
        {
            coins -= v;
            Database.SetLong("coins", coins);
            for (int i = 0; i < showCoin.Length; i++)
            {
                showCoin[i].text = ItemPrice.Cash(coins);
            }

            for (int i = 0; i < container.Length; i++)
            {
                container[i].SetTrigger("Blink");
            }
            // Stopping the count-up keeps it from overwriting the new figure.
            me.steps = 0;
            me.timer = 0f;
            current_coins = coins;
            return true;
        }

        for (int i = 0; i < container.Length; i++)
        {
            container[i].SetTrigger("Active");
        }
        return false;
    }
}
