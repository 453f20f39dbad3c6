/*
 * Drives a diamond-priced boost button tied to Mine.boost2. While the boost runs, it shows the
 * remaining time as mm:ss and a fill measured against 120 seconds. Otherwise it shows the price
 * and dims to half opacity when diamonds fall short. While the boost is affordable, it triggers a
 * "blink" animation every 20 seconds. A click calls Mine.BoostNow2.
 */
using UnityEngine;
using UnityEngine.UI;

public class EarnBoost : MonoBehaviour
{
    public UnityEngine.UI.Image fill2;
    public UnityEngine.UI.Text txt;
    public UnityEngine.UI.Text timer;
    Mine m;
    public UnityEngine.UI.Image img1;
    bool state = true;
    /// <summary>
    /// Shared by every instance. It is recomputed only when UpdateBoost runs with a live instance.
    /// </summary>
    public static long price;
    bool is_boosted;
    public static EarnBoost me;
    public float remind_time;

    void Start()
    {
        m = FindObjectOfType<Mine>();

        this.GetComponent<Button>().onClick.AddListener(m.BoostNow2);
        me = this;
        UpdateBoost();
        remind_time = 20;
    }

    /// <summary>
    /// The price is 1 up to level 5. Above that it is RobotCapacity2(level − 4) rounded by
    /// CashRound2. For example, level 8 gives RobotCapacity2(4) = 2³ = 8 diamonds.
    /// </summary>
    public static void UpdateBoost()
    {
        if(me != null)
        {
            price = 1;
            var lvl = Database.GetLong("rorbotlevel", 0);
            if(lvl > 5)
            {
                lvl -= 4;
                lvl = ItemPrice.RobotCapacity2((int)lvl);
                lvl = ItemPrice.CashRound2(lvl);

                price = lvl;
            }


            me.txt.text = ItemPrice.Cash(price);
        }
    }

    void Update()
    {
        if(m.boost2 > 0)
        {
            timer.text = ToTime((int)m.boost2);
            // The fill is full at 120 remaining seconds and empties as boost2 counts down.
            fill2.fillAmount = m.boost2 / 120;

            // is_boosted ensures the swap between the price label and the timer happens only on
            // the frame the boost state changes.
            if(!is_boosted)
            {
                is_boosted = true;

                txt.gameObject.SetActive(false);
                timer.transform.parent.gameObject.SetActive(true);

                state = true;
                img1.color = Color.white;
            }
        }
        else 
        {
            if(is_boosted)
            {
                is_boosted = false;

                txt.gameObject.SetActive(true);
                timer.transform.parent.gameObject.SetActive(false);
            }

            // state caches the last affordability result, so the colour changes only when
            // affordability flips.
            if(!state)
            {
                if(DiamondManager.diamonds >= price)
                {
                    state = true;
                    img1.color = Color.white;
                }
            }
            else
            {


                if(DiamondManager.diamonds < price)
                {
                    state = false;
                    img1.color = new Color(1, 1, 1, 0.5f);
                }
                else
                {
                    // The reminder countdown runs only while the boost is affordable and not
                    // active. It restarts at 20 after each blink.
                    remind_time -= Time.deltaTime;
                    if(remind_time <= 0)
                    {
                        remind_time = 20;
                        this.GetComponent<Animator>().SetTrigger("blink");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Formats whole seconds as minutes and seconds, each padded to two digits. For example, 125
    /// gives "02:05".
    /// </summary>
    public string ToTime(int seconds)
    {
        var m = seconds / 60;
        var s = seconds % 60;
        return m.ToString().PadLeft(2, '0') + ":" + s.ToString().PadLeft(2, '0');
    }
}
