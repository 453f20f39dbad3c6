/*
 * Offers a rewarded video: OnSuccess asks AdController to show it with Reward as the callback, and
 * Reward pays out at most once per dialog. Prices below 6 grant diamonds, with an effect and a
 * one-second delay before closing; other prices trigger a mine boost and close at once.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class WatchVideo : MonoBehaviour {
    public GameObject video_canceled;
    public GameObject video_not_available;
    bool is_on;
    public long price = 5;
    public Transform btn;
    long price2;
    public Text reward_amount;
    void Start ()
    {
        is_on = true;
        price2 = price;
        if (price < 6)
        {
            // Past robot level 5 the diamond amount is RobotCapacity2 of the level minus three,
            // plus half when price is 5, then rounded; a raw 40 becomes 60 before rounding.
            long l = Database.GetLong("rorbotlevel", 0);
            if (l > 5)
            {
                l -= 3;
                l = ItemPrice.RobotCapacity2((int)l);
                if (price == 5)
                {
                    l += l / 2;
                }
                l = ItemPrice.CashRound2(l);
                price2 = l;
                reward_amount.text = ItemPrice.Cash(l);
            }
        }
    }
    public void OnSuccess()
    {
        AdController.me.ShowRewardVideo(Reward);
    }
    void Reward()
    {
        if (is_on)
        {
            is_on = false;
            if (price < 6)
            {
                DiamondManager.AddDiamonds(price2);
                GameObject g = Instantiate(Resources.Load<GameObject>("Prefabs/MakeDiamonds"), btn.position, Quaternion.identity, transform);
                g.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = ItemPrice.Cash(price2);
                AudioManager.Fx("Coin");
                Destroy(g, 1);
                btn.gameObject.SetActive(false);
                Invoke("Close", 1);
            }
            else
            {
                FindObjectOfType<Mine>().BoostNow();
                Close();
            }
        }
    }
    void Close()
    {
        Dialog.Close();
    }
}
