/*
 * Cycles up to three trucks by turn: when the selected truck is finished its animator gets Get,
 * and once it has returned and Storage holds more than one load it gets Fill and the load moves
 * from Storage onto that truck. TurnIsFinished*, ResetTruck* and Filled* set the flags that Update
 * reads, with Truck2 forwarding these calls for the second and third trucks. A drag sets a short
 * boost that, together with the mine's second boost, sets the speed of all three animators.
 */
using UnityEngine;
using UnityEngine.UI;

public class Truck : MonoBehaviour
{
    /// <summary>
    /// Set by init and cleared in Awake; the tutorial waits on it.
    /// </summary>
    public static bool is_init;
    Mine m;
    public Animator anim;
    public Animator anim2;
    public Animator anim3;
    public bool boost_speed;
    static Truck me;
    public GameObject btn_boost;
    public long filled_amount;
    public Truck2 t1;
    public Truck2 t2;
    public Image speed;
    bool is_returned;
    bool is_returned2;
    bool is_returned3;
    bool is_finished;
    bool is_finished2;
    bool is_finished3;
    /// <summary>
    /// True between a truck's Get trigger and its Filled call; while it is true, Update tries to
    /// load the current truck instead of calling one.
    /// </summary>
    bool truck_is_available;
    /// <summary>
    /// Index of the truck Update serves: 0 is this object's animator, while 1 and 2 belong to t1
    /// and t2.
    /// </summary>
    public int turn;
    public float boost;
    bool played;
    // Use this for initialization
    void Start()
    {
        me = this;
        m = FindObjectOfType<Mine>();
        UpdateSlider();
        TurnIsFinished();
        TurnIsFinished2();
        TurnIsFinished3();
    }
    void Awake ()
    {
        is_init = false;
        // When TruckInit was stored, Start runs here so that me and m are set before the boost
        // button is shown through me.
        if(Database.GetLong("TruckInit",0)==1)
        {
            Start();
            me.btn_boost.SetActive(true);
        }
    }
    /// <summary>
    /// Speed and gauge depend on how many of the two boosts are on: both give 2 and a full gauge,
    /// one gives 1 and half, none gives 0.5 and a quarter.
    /// </summary>
    public void UpdateSlider ()
    {
        if (boost_speed)
        {
            if (m.boost2>0)
            {
                anim.speed = 2f;
                anim2.speed = 2f;
                anim3.speed = 2f;
                speed.fillAmount = 1;
            }
            else
            {
                anim.speed = 1f;
                anim2.speed = 1f;
                anim3.speed = 1f;
                speed.fillAmount = 0.5f;

            }
        }
        else
        {
            if (m.boost2 > 0f)
            {
                anim.speed = 1f;
                anim2.speed = 1f;
                anim3.speed = 1f;
                speed.fillAmount = 0.5f;
            }
            else
            {
                anim.speed = 0.5f;
                anim2.speed = 0.5f;
                anim3.speed = 0.5f;
                speed.fillAmount = 0.25f;
            }
        }
    }
    void Update()
    {
        // played is cleared on release, so the wind sound plays once per press and drag.
        if (Input.GetMouseButtonUp(0))
        {
            played = false;
        }
        if (!truck_is_available)
        {
            switch (turn)
            {
                case 0:
                    if (is_finished)
                    {
                        anim.SetTrigger("Get");
                        truck_is_available = true;
                        is_finished = false;
                    }
                    break;
                case 1:
                    if (is_finished2)
                    {
                        anim2.SetTrigger("Get");
                        truck_is_available = true;
                        is_finished2 = false;
                    }
                    break;
                case 2:
                    if (is_finished3)
                    {
                        anim3.SetTrigger("Get");
                        truck_is_available = true;
                        is_finished3 = false;
                    }
                    break;
            }
        }
        if (truck_is_available)
        {
            long coins_need = CalculateFill();
            // The stock must strictly exceed the load, so an equal amount waits; the load is
            // recorded on the serving truck before it is removed from Storage.
            if (Storage.storage > coins_need)
            {
                switch (turn)
                {
                    case 0:
                        if (is_returned)
                        {
                            is_returned = false;


                            anim.SetTrigger("Fill");
                            filled_amount = coins_need;
                            Storage.RemoveAmount(coins_need);
                        }
                        break;
                    case 1:
                        if (is_returned2)
                        {
                            is_returned2 = false;
                            anim2.SetTrigger("Fill");
                            t1.filled_amount = coins_need;
                            Storage.RemoveAmount(coins_need);
                        }
                        break;
                    case 2:
                        if (is_returned3)
                        {
                            is_returned3 = false;
                            anim3.SetTrigger("Fill");
                            t2.filled_amount = coins_need;
                            Storage.RemoveAmount(coins_need);
                        }
                        break;
                }
            }
        }
        // boost_speed changes only when the countdown starts or runs out, so UpdateSlider runs
        // once at each edge.
        if(boost > 0)
        {
            if(!boost_speed)
            {
                boost_speed = true;
                UpdateSlider();
            }
            boost -= Time.deltaTime;
        } else
        {
            if (boost_speed)
            {
                boost_speed = false;
                UpdateSlider();
            }
        }
    }
    public void ResetTruck ()
    {
        is_returned = true;
    }
    public void ondrag()
    {
        if (!played)
        {
            played = true;
            AudioManager.Fx("wind");
        }
            boost = 0.5f;
    }
    public void Filled1()
    {
        truck_is_available = false;
        // With one truck turn stays 0; with two it alternates 0 and 1; with three it cycles 0, 1,
        // 2 through Filled2 and Filled3.
        switch (TransportUpgrade.num_of_trucks)
        {
            case 1:
                turn = 0;
                break;
            case 2:
                turn = 1;
                break;
            case 3:
                turn = 1;
                break;
        }
    }
    public void Filled2()
    {
        truck_is_available = false;
        switch (TransportUpgrade.num_of_trucks)
        {
            case 1:
                turn = 0;
                break;
            case 2:
                turn = 0;
                break;
            case 3:
                turn = 2;
                break;
        }
    }
    public void Filled3()
    {
        truck_is_available = false;
        turn = 0;
    }
    /// <summary>
    /// Only the first call after each Awake stores TruckInit and shows the boost button.
    /// </summary>
    public static void init ()
    {
        if (!is_init)
        {
            is_init = true;
            Database.SetLong("TruckInit", 1);
            me.btn_boost.SetActive(true);
        }
    }
    public void TurnIsFinished()
    {
        is_finished = true;
    }
    public void MakeIncome ()
    {
        CoinManager.AddCoins(filled_amount);
        Dialog.MakeCoins(transform.position, filled_amount);
    }
    /// <summary>
    /// One load is the transport capacity, five times larger during a mine boost: capacity 100
    /// gives 500.
    /// </summary>
    public long CalculateFill ()
    {
        int coef = 1;
        if (m.boost > 0)
        {
            coef *= 5;
        }
        return ItemPrice.transport_capecity * coef;
    }
    public void TurnIsFinished2()
    {
        
        is_finished2 = true;
    }
    public void ResetTruck2()
    {
        
        is_returned2 = true;
    }
    public void TurnIsFinished3()
    {
        
        is_finished3 = true;
    }
    public void ResetTruck3()
    {
        is_returned3 = true;
    }
}
