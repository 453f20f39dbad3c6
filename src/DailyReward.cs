/*
 * Runs the seven-day login reward. Awake marks items for earlier days as claimed and today's item
 * as claimable, using the stored "Day". Claim pays day+1 diamonds, advances Day modulo 7 and
 * stamps previous_day. After one second, Next clears the daily quests unless "skip1" is set, then
 * loads OfflineEarning when offline coins are due, otherwise Mining.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour {

    RewardItem ri;
    public GameObject btn;
    long day, claim_price;

    void Awake()
    {
        day = Database.GetLong("Day", 0);
        // Day 0 pays 1 diamond and day 6 pays 7.
        claim_price = day + 1;
        for (int i = 0; i < transform.childCount; i++)
        {
            RewardItem ri = transform.GetChild(i).GetComponent<RewardItem>();
            if (i < day)
            {
                ri.state = 2;
            }
            else if (i == day)
            {
                this.ri = transform.GetChild(i).GetComponent<RewardItem>();
                this.ri.state = 1;
            }
        }
    }

    public void Claim()
    {
        GameObject gb = Instantiate(Resources.Load<GameObject>("Prefabs/MakeDiamonds"), ri.transform.position, Quaternion.identity, transform);
        gb.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = ItemPrice.Cash(claim_price);
        DiamondManager.AddDiamonds(claim_price);
        AudioManager.Fx("Coin");
        // After day 6 the count wraps back to 0.
        day = ++day % 7;
        ri.state = 2;
        ri.ChangeState();
        Database.SetLong("Day", day);

        // Disabling stops Update, so the back key cannot claim twice; the Invoke below still runs
        // on a disabled component.
        enabled = false;

        Database.SetLong("previous_day", Splash.GetTimeStamp(System.DateTime.Now));

        Destroy(gb, 1f);
        Invoke("Next", 1f);
        btn.SetActive(false);      
    }

    void Update()
    {
        // The back key also claims.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Claim();
            AudioManager.Tap();
        }
    }


    void Next()
    {

        // Offline coins are minutes since "total_minuts" times "power", divided by 10. For
        // example, 30 minutes at power 4 gives 12. Only whether the result is positive matters
        // here.
        long prev_min = Database.GetLong("total_minuts", 0);
        long now_mint = OfflineEarning.GetMinuts();
        long diff = now_mint - prev_min;
        float earn = diff * Database.GetFloat("power", 0);
        earn /= 10f;
        long coin_count = (long)earn;


        if (Database.Is("skip1"))
        {
            Database.Delete("skip1");
        }
        else
        {
            // Eraseing All
            for (int i = 1; i <= 25; i++)
            {
                Database.Delete("daily_claimed" + i);
                Database.Delete("daily" + i);
            }
            Database.Delete("shown");
            Database.Delete("notification_count");
            print("Eraging");
        }


        // Cleared so the next AddDigg or loader fixes the window again from the current highest
        // level.
        DailyQuest.initiated = false;
        if (coin_count > 0)
        {
            Application.LoadLevel("OfflineEarning");
        }
        else
        {
            Application.LoadLevel("Mining");
        }
    }
}
