/*
 * Runs a mine that holds miner robots in the child slots of real_mine, adding them with Digg or
 * DiggAt and removing them with Recall. Each change adjusts power by the capacity of the shared
 * robot_id and rewrites the per-second rate label. Two countdown boosts, one bought with diamonds,
 * scale that rate. Update ticks both down and hides their timers when they reach zero. The static
 * mn points at the mine the pointer is over, and SaveIncome moves whole coins out of the
 * accumulated income.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Mine : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public Transform real_mine;

    /// <summary>
    /// Static, so the robot type used by Digg, DiggAt and Recall is shared by every mine.
    /// </summary>
    public static int robot_id;
    public long power;

    public long num_of_robots;

    public float income;
    public Text mine_speed;
    public Text display_robot;

    public float boost;

    public Image earning_slider;
    public GameObject boost_btn;

    public GameObject hider;

    public TransportUpgrade tu;

    public GameObject booster;

    public static Mine mn;

    bool busy;

    public GameObject timer;

    public Text timer_txt;

    public GameObject timer2;

    public float boost2;

    public Text timer_txt2;

    public Truck truck;

    void Start()
    {
        // Starts a chain in which RecordTime reschedules itself each time it runs, so it keeps
        // firing every 60 seconds.
        Invoke("RecordTime", 60);
    }

    /// <summary>
    /// record a player's play time once every
    /// minut.
    /// </summary>
    void RecordTime()
    {
        Database.SetLong("total_minuts", OfflineEarning.GetMinuts());
        Invoke("RecordTime", 60);
    }

    public void Digg()
    {
        // i counts the slots already passed, so at the break it is the index of the slot that got
        // the robot.
        int i = 0;
        foreach (Transform robot_slot in real_mine)
        {
            // Only the first empty slot is filled; if every slot already has a child, nothing
            // changes.
            if(robot_slot.childCount == 0)
            {
                num_of_robots++;
                if(!hider.active)
                {
                    boost_btn.SetActive(true);
                }
                power += ItemPrice.RobotCapacity(robot_id);
                tu.RelativeUpdate();
                display_robot.text = num_of_robots.ToString();

                // The multipliers combine: boost2 alone gives 2, boost alone gives 5 and both give
                // 10, so power 40 with both active shows 400/S.
                float speed_money = 1; /*normal speed*/
                if(boost2 > 0)
                {
                    speed_money = 2;
                }

                if(boost > 0)
                {
                    speed_money *= 5;
                }

                mine_speed.text = ItemPrice.Cash((long)(power * speed_money)) + "/S";
                Database.SetLong("power", power);

                RobotProfile.rp.assigned_mine = i;

                //Creates/Digg the physical robot
                Instantiate(Resources.Load<GameObject>("MinerRobot/Robot" + robot_id), robot_slot);
                break;
            }
            i++;
        }
    }

    /// <summary>
    /// Boost your mining speed by 5x for 1
    /// minut
    /// </summary>
    public void BoostNow()
    {
        // A running boost is neither restarted nor extended.
        if(boost > 0)
        {
            return;
        }

        timer.SetActive(true);
        
            boost = 60 * 1;
            earning_slider.fillAmount = 1f;
            timer_txt.text = ToTime((int)boost);
            mine_speed.text = ItemPrice.Cash((long)(power * 1.15f)) + "/S";

             AudioManager.Fx("boost");

             // Also adds 60 seconds to the timer of the first Spider found in the scene.
             FindObjectOfType<Spider> ().get_timer += 60;

            float speed_money = 1; /*normal speed*/
            if (boost2 > 0)
            {
                speed_money = 2;
            }

            if (boost > 0)
            {
                speed_money *= 5;
            }

            mine_speed.text = ItemPrice.Cash((long)(power * speed_money)) + "/S";
        booster.SetActive (true);
    }



    public void BoostNow2()
    {
        if (boost2 > 0)
        {
            return;
        }

        // The diamond check comes before the charge, so a failed purchase opens the dialog and
        // leaves both the diamonds and boost2 untouched.
        if (DiamondManager.GetDiamonds() < EarnBoost.price)
        {
            Dialog.Open("NotEnoughDiamonds");
            return;
        }

        DiamondManager.GrabDiamonds(EarnBoost.price);
        timer2.SetActive(true);

        // Two minutes, counted down in Update.
        boost2 = 60 * 2;
        truck.UpdateSlider();
        timer_txt2.text = ToTime((int)boost2);

        AudioManager.Fx("boost");

        float speed_money = 1; /*normal speed*/
        if (boost2 > 0)
        {
            speed_money = 2;
        }

        if (boost > 0)
        {
            speed_money *= 5;
        }

        mine_speed.text = ItemPrice.Cash((long)(power * speed_money)) + "/S";

        booster.SetActive(true);
    }


    /// <summary>
    /// This is called whenever you click
    /// the mine button
    /// </summary>
    public void call_boost()
    {
        Dialog.Open("Boost");
    }

    public void Recall(int mine_index)
    {
        num_of_robots--;
        if(num_of_robots == 0)
        {
            boost_btn.SetActive(false);
        }
        // Subtracts the capacity of the current robot_id, which is the same amount Digg adds for
        // that type.
        power -= ItemPrice.RobotCapacity(robot_id);
        Database.SetLong("power", power);
        display_robot.text = num_of_robots.ToString();

        float speed_money = 1; /*normal speed*/
        if (boost2 > 0)
        {
            speed_money = 2;
        }

        if (boost > 0)
        {
            speed_money *= 5;
        }

        mine_speed.text = ItemPrice.Cash((long)(power * speed_money)) + "/S";
        tu.RelativeUpdate();

        // Destroys the first child of the given slot, which is the robot object that Digg or
        // DiggAt placed there.
        Destroy(real_mine.GetChild(mine_index).GetChild(0).gameObject);
    }

    /// <summary>
    /// This is called just so that the ui refresher
    /// doesnt interrupt workings whenever you use
    /// hold button effects
    /// </summary>
    public void OnLateExit()
    {
        mn = null;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Stays set until OnLateExit runs, 0.01 seconds after the pointer leaves.
        mn = this;
    }

    public string ToTime(int seconds)
    {
        //Takes seconds and converts it to
        //minut:seconds

        int minut = seconds / 60;
        int second = seconds % 60;

        // For example, 125 seconds gives 02:05. PadLeft only pads, so 6000 seconds or more gives
        // three-digit minutes.
        return minut.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0');
    }

    void Update()
    {
        if(boost > 0)
        {
            // Counts down by frame time, and the label shows whole seconds because the cast
            // truncates.
            boost -= Time.deltaTime;
            timer_txt.text = ToTime((int)boost);
            if(boost <= 0)
            {
                timer.SetActive(false);
                boost = 0;
                // Leaves the earning slider at 0.85 once the boost ends, after BoostNow had set it
                // to full.
                earning_slider.fillAmount = 0.85f;

                float speed_money = 1; /*normal speed*/
                if (boost2 > 0)
                {
                    speed_money = 2;
                }

                if (boost > 0)
                {
                    speed_money *= 5;
                }

                mine_speed.text = ItemPrice.Cash((long)(power * speed_money)) + "/S";

                // The shared booster indicator stays on while the other boost is still running.
                if (boost2 <= 0)
                {
                    booster.SetActive(false);
                }
            }
        }

        if (boost2 > 0)
        {
            boost2 -= Time.deltaTime;
            timer_txt2.text = ToTime((int)boost2);
            if (boost2 <= 0)
            {
                timer2.SetActive(false);
                boost2 = 0;
                truck.UpdateSlider();

                float speed_money = 1; /*normal speed*/
                if (boost2 > 0)
                {
                    speed_money = 2;
                }

                if (boost > 0)
                {
                    speed_money *= 5;
                }

                mine_speed.text = ItemPrice.Cash((long)(power * speed_money)) + "/S";


                if (boost <= 0)
                {
                    booster.SetActive(false);
                }
            }
        }
    }

    public void SaveIncome()
    {
        busy = false;
        // The cast truncates, so an income of 12.7 adds 12 coins and keeps 0.7 to add later.
        int rest = (int)income;
        income = income - rest;
        CoinManager.AddCoins(rest);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Invoke("OnLateExit", 0.01f);
    }

    /// <summary>
    /// Mine stones without physical robot
    /// </summary>
    public void DiggAt(long mine_index)
    {
        // The slot index comes from the caller instead of a search, so it must be below the child
        // count of real_mine or GetChild throws.
        Transform robot_slot = real_mine.GetChild((int)mine_index);

        num_of_robots++;
        if (!hider.active)
        {
            // This is only set when you find your first robot
            boost_btn.SetActive(true);
        }
        power += ItemPrice.RobotCapacity(robot_id);
        display_robot.text = num_of_robots.ToString();

        // The paid boost doubles speed and the free boost multiplies by five, as in Digg.
        int speed_money = 1; /*normal speed*/
        if (boost2 > 0)
        {
            speed_money = 2;
        }
        if (boost > 0)
        {
            speed_money *= 5;
        }
        mine_speed.text = ItemPrice.Cash(power * speed_money) + "/S";

        RobotProfile.rp.assigned_mine = (int) mine_index;

        //Creates/Digg the physical robot
        GameObject r = Instantiate(Resources.Load<GameObject>("MinerRobot/Robot" + robot_id), robot_slot);
        RobotControll robot = r.GetComponent<RobotControll>();
        // Applies the upgrade level CardRecorder.num_of_rec to the new robot, which Digg does not
        // do.
        robot.Upgrade(CardRecorder.num_of_rec);
    }
}
