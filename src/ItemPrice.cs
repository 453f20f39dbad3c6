/*
 * Holds the game's prices and progressions as statics. Each is saved in Database as an offset from
 * a base, so a missing key yields that base: factory 1000, gift 10, truck 100, transport 25, rank
 * target 10, achievement 10 and reward 300. Awake loads the cached statics. Each Upgrade method
 * advances a value, saves it minus its base, and where needed refreshes UI that shows it. Cash
 * formats numbers with a K/M/B/T/AA/AB suffix, and the two rounding helpers round to the size band
 * a number falls in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPrice : MonoBehaviour
{
    public static long factory;
    public static long gift;
    public static long truck_price;
    public static long transport_capecity;

    void Awake()
    {
        factory = Database.GetLong("FactoryPrice", 0) + 1000;
        gift = Database.GetLong("GiftTime", 0) + 10;
        truck_price = Database.GetLong("truck_price", 0) + 100;

        transport_capecity = TransportCapecity();
    }

    /// <summary>
    /// Grows the factory price by 1.4× per upgrade. Starting from the base, 1000 becomes 1400,
    /// saved as 400. Next, 1400 × 1.4 = 1960 stays 1960 after CashRound2, saved as 960. Every Tools
    /// object then reprices.
    /// </summary>
    public static void UpgradeFactory()
    {
        factory = Database.GetLong("FactoryPrice", 0) + 1000;
        factory = CashRound2(factory * 1.4);

        Database.SetLong("FactoryPrice", factory - 1000);

        var tools = FindObjectsOfType<Tools>();
        foreach(var t in tools)
        {
            t.UpdatePrice();
        }
    }

    public static void UpgradeTruck()
    {
        truck_price = Database.GetLong("truck_price", 0) + 100;
        // Each call adds 10 to the truck price: 100 becomes 110, saved as 10.
        truck_price = CashRound2(truck_price + 10);
        Database.SetLong("truck_price", truck_price - 100);
    }

    public static void UpgradeGift()
    {
        gift = Database.GetLong("GiftTime", 0) + 10;
        gift++;
        // The gift interval grows by one second per gift and is clamped to 10–60 seconds. Writing
        // it into Factory.gift_time restarts the countdown, so a Factory must exist in the scene.
        gift = (long) Mathf.Clamp(gift, 10, 60);
        Database.SetLong("GiftTime", gift - 10);
        FindObjectOfType<Factory>().gift_time = gift;

    }

    public static long TransportCapecity()
    {
        var cap = Database.GetLong("TransportCapecity", 0);
        cap++;
        return cap + 24;
    }

    /// <summary>
    /// Raises capacity by the new truck price minus 100. With nothing saved, 25 plus 10 gives 35,
    /// saved as 10. The next call gives 35 plus 20 = 55, saved as 30.
    /// </summary>
    public static void UpgradeTransportCapecity()
    {
        transport_capecity = TransportCapecity();
        UpgradeTruck();
        transport_capecity += truck_price - 100;
        Database.SetLong("TransportCapecity", transport_capecity - 25);
    }

    /// <summary>
    /// Robot 1's price has a base of 100 and the other robots have a base of 0. Until the "dlt"
    /// flag is set, each call adds a growing delta that starts at 10 and is shared by all robot
    /// ids. Once the price exceeds both max_power × 8 and 200, it is pinned to max_power × 8 for
    /// every later upgrade. For example, the first call for robot 1 gives 100 + 10 = 110, saved as
    /// 10, provided 110 does not pass the cap.
    /// </summary>
    public static void UpgradeRobot(int robot_id)
    {

        long delta_inc = 100;

        if(robot_id > 1)
        {
            delta_inc = 0;
        }

        long v = Database.GetLong("RobotPrice" + robot_id, 0) + delta_inc;
        
        if(!Database.Is("dlt"))
        {
            var delta = Database.GetLong("delta", 0) + 10;

            v += delta;

            if(v > CardRecorder.max_power * 8 && v > 200)
            {
                Database.Set("dlt");
                v = CardRecorder.max_power * 8;
                Database.Delete("delta");
            }
            else
            {
                delta++;
                Database.SetLong("delta", delta - 10);
            }
        }
        else
        {
            v = CardRecorder.max_power * 8;
        }


        v = CashRound2(v);
        Database.SetLong("RobotPrice" + robot_id, v - delta_inc);

        var rb = FindObjectsOfType<RobotBoard>();
        foreach(var item in rb)
        {
            item.UpdateCoast();
        }
    }

    /// <summary>
    /// Returns 4 × 2^(id − 1). For example, id 3 gives 16, and any id of 1 or below gives 4.
    /// </summary>
    public static long RobotCapacity(int id)
    {
        id--;
        long c = 4;
        for(; id > 0; id--)
        {
            c *= 2;
        }
        return c;
    }

    /// <summary>
    /// Returns 2^(id − 1), or 1 for any id of 1 or below.
    /// </summary>
    public static long RobotCapacity2(int id)
    {
        id--;
        long c = 1;
        for(; id > 0; id--)
        {
            c *= 2;
        }
        return c;
    }

    /// <summary>
    /// Seeds a zero stored price once. Robot 2 copies robot 1's full cost, which includes robot 1's
    /// +100 base. Higher ids copy the previous id's stored value.
    /// </summary>
    public static void InitRobot(int id)
    {
        if(id == 1)
            return;
        long price = Database.GetLong("RobotPrice" + id, 0);
        if(price == 0)
        {
            if(id == 2)
            {
                Database.SetLong("RobotPrice" + id, RobotCoast(1));
            }
            else
            {
                Database.SetLong("RobotPrice" + id, Database.GetLong("RobotPrice" + (id - 1), 0));
            }
        }
    }

    /// <summary>
    /// Robot 1 costs its stored value plus 100, rounded. Any other id costs its stored value times
    /// 2^(id − 1), falling back to robot 1's cost when nothing is stored. For example, id 3 with
    /// 110 stored costs 110 × 4 = 440.
    /// </summary>
    public static long RobotCoast(int id)
    {
        if(id == 1)
        {
            return CashRound2(Database.GetLong("RobotPrice" + id, 0) + 100);
        }


        long d = 1;

        int b = id;

        for(; id > 1; id--)
        {
            d *= 2;
        }

        long s = Database.GetLong("RobotPrice" + b, 0);
        if(s == 0)
        {
            s = RobotCoast(1);
        }
        return CashRound2(s * d);
    }

    public static long GetRankTarget()
    {
        return Database.GetLong("rank_target", 0) + 10;
    }

    /// <summary>
    /// Doubles the rank target on each upgrade: 10 becomes 20, saved as 10.
    /// </summary>
    public static void UpgradeRankTarget()
    {
        var r = GetRankTarget();
        r *= 2;

        Database.SetLong("rank_target", r - 10);
    }

    /// <summary>
    /// Values below 1000 print as they are. Larger values are scaled into their band and cut, not
    /// rounded, to two decimals. For example, 1530 gives "1.53 K" and 2000 gives "2 K".
    /// </summary>
    public static string Cash(long price)
    {
        string cashNum;
        string cashLabel = "";
        float d = price;
        if(price < 1000f)
        {
            return price.ToString();
        }
        else if(price < 1000000f)
        {
            cashLabel = " K";
            d = d * 0.001f;
        }
        else if(price < 1000000000f)
        {
            cashLabel = " M";
            d = d * 0.000001f;

        }
        else if(price < 1000000000000f)
        {
            cashLabel = " B";
            d = d * 0.000000001f;
        }
        else if(price < 1000000000000000f)
        {
            cashLabel = " T";
            d = d * 0.000000000001f;
        }
        else if(price < 1000000000000000000f)
        {
            cashLabel = " AA";
            d *= 1e-15f;
        }
        else
        {
            cashLabel = " AB";
            d *= 1e-18f;
        }
        cashNum = d.ToString();
        var dot = cashNum.IndexOf('.');
        if(dot > 0)
        {
            var j = Mathf.Min(dot + 3, cashNum.Length);
            cashNum = cashNum.Substring(0, j);
            // Trailing zeros go first, then a bare dot: "1.50" becomes "1.5" and "1.00" becomes
            // "1".
            cashNum = cashNum.TrimEnd('0');
            cashNum = cashNum.Trim('.');

        }
        return cashNum + cashLabel;

    }

    /// <summary>
    /// Rounds to the nearest whole unit of the value's band. Values from 1000 to 999999 go to the
    /// nearest thousand, so 1560 becomes 2000. Values below 1000 only lose their fraction.
    /// </summary>
    public static long CashRound(double a)
    {
        var price = (long)a;
        float f = 0;
        if(price < 1000f)
        {
            return price;
        }
        else if(price < 1000000f)
        {
            f = Mathf.Round(price / 1000f);
            f *= 1000;
            price = (long)f;
        }
        else if(price < 1000000000f)
        {
            f = Mathf.Round(price / 1000000f);
            f *= 1000000;
            price = (long)f;

        }
        else if(price < 1000000000000f)
        {
            f = Mathf.Round(price / 1000000000f);
            f *= 1000000000;
            price = (long)f;
        }
        else if(price < 1000000000000000f)
        {
            f = Mathf.Round(price / 1000000000000f);
            f *= 1000000000000;
            price = (long)f;
        }
        else if(price < 1000000000000000000f)
        {
            f = Mathf.Round(price / 1000000000000000f);
            f *= 1000000000000000;
            price = (long)f;
        }
        else
        {
            f = Mathf.Round(price / 1000000000000000000f);
            f *= 1000000000000000000;
            price = (long)f;
        }

        return price;

    }

    /// <summary>
    /// Rounds more finely, keeping about three leading digits in each band. For example, 1234
    /// becomes 1230 and 2345678 becomes 2350000.
    /// </summary>
    public static long CashRound2(double a)
    {
        var price = (long)a;
        float f = 0;
        if(price < 1000f)
        {
            return price;
        }
        else if(price < 1000000f)
        {
            f = Mathf.Round(price / 10f);
            f *= 10;
            price = (long)f;
        }
        else if(price < 1000000000f)
        {
            f = Mathf.Round(price / 10000f);
            f *= 10000;
            price = (long)f;

        }
        else if(price < 1000000000000f)
        {
            f = Mathf.Round(price / 10000000f);
            f *= 10000000;
            price = (long)f;
        }
        else if(price < 1000000000000000f)
        {
            f = Mathf.Round(price / 10000000000f);
            f *= 10000000000;
            price = (long)f;
        }
        else if(price < 1000000000000000000f)
        {
            f = Mathf.Round(price / 10000000000000f);
            f *= 10000000000000;
            price = (long)f;
        }
        else
        {
            f = Mathf.Round(price / 10000000000000000f);
            f *= 10000000000000000;
            price = (long)f;
        }

        return price;

    }

    public static long GetMaxAchievement(int robotId)
    {
        return Database.GetLong("max_achievement" + robotId, 0) + 10;
    }

    /// <summary>
    /// Achievement thresholds step from 10 to 50, then to 250, then up by 250 each time (500, 750,
    /// …). Each is saved minus 10.
    /// </summary>
    public static void UpgradeAchievement( int robotId)
    {
        var arch = Database.GetLong("max_achievement" + robotId, 0) + 10;
        if(arch == 10)
            arch = 50;
        else if(arch == 50)
            arch = 250;
        else arch += 250;

        Database.SetLong("max_achievement" + robotId, arch - 10);
    }

    public static long RewardPrice()
    {
        return Database.GetLong("RewardPrice", 0) + 300;
    }

    /// <summary>
    /// Raises the reward by 1.2× per upgrade with CashRound. 300 becomes 360, saved as 60, and the
    /// next upgrade gives 432.
    /// </summary>
    public static void UpgradeRewardPrice()
    {
        var r = RewardPrice();
        r = CashRound(r * 1.2f);
        Database.SetLong("RewardPrice", r - 300);
    }
}
