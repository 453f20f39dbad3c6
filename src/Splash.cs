/*
 * Picks the first scene after a one-second splash. On first launch it goes to the game. Later, it
 * opens the daily reward when today's stamp is past the stored previous_day, and otherwise opens
 * offline earnings when the minutes since the stored total_minuts, times power, divided by 10,
 * make at least one coin.
 */
using UnityEngine;

public class Splash : MonoBehaviour {



    // Use this for initialization
    void Start()
    {
        if (!Database.Is("next_play"))
        {
            Invoke("Loadgame", 1f);
            Database.Set("next_play", true);
            Database.Set("skip1", true);
            // Records the current minute count as the baseline that later launches subtract from.
            Database.SetLong("total_minuts", OfflineEarning.GetMinuts());
        }
        else
        {
            if (!has_reward())
            {
                long previous_minuts = Database.GetLong("total_minuts", 0);

                long minuts = OfflineEarning.GetMinuts();
                // For example, 30 minutes at power 2 gives 60 / 10 = 6 coins; a negative
                // difference gives a negative count and goes to the game.
                long diff = minuts - previous_minuts;

                float earn = diff * Database.GetFloat("power", 0);

                earn /= 10;

                long coin_count = (long)earn;

                
                // Opens earnings when at least one whole coin was earned, as DailyReward.Next
                // does: 7.0 and 7.5 open earnings, while 0.5 goes straight to the game.
                if (coin_count > 0)
                {
                    Invoke("LoadOfflineEarning", 1f);
                }
                else
                {
                    Invoke("Loadgame", 1f);
                }
            }
            else
            {
                Invoke("DailyReward", 1f);
            }
            
        }
	}

    void Loadgame()
    {
        Application.LoadLevel("Mining");
    }

    void LoadOfflineEarning()
    {
        Application.LoadLevel("OfflineEarning");
    }
    void DailyReward()
    {
        Application.LoadLevel("DailyReward");
    }

    bool has_reward()
    {
        int current_time_stamp = GetTimeStamp(System.DateTime.Now);
        long previous_daily_time_stamp = Database.GetLong("previous_day", 0);

        if (previous_daily_time_stamp < current_time_stamp)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Packs the date as year * 10000 + month * 100 + day, so a larger stamp is always a later day;
    /// for example, month 3, day 5 adds 305.
    /// </summary>
    public static int GetTimeStamp(System.DateTime dt)
    {
        int total = dt.Day;
        total += dt.Month * 100;
        total += dt.Year * 10000;

        return total;
    }
}
