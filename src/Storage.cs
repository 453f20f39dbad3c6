/*
 * Keeps a static stock total, shows it in a text field and saves it to Database once per second;
 * the static methods reach the UI through the instance stored in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Storage : MonoBehaviour
{
    public static long storage;
    public Text txt;
    private static Storage me;
    private float time;
    public Mine mn;

    void Start()
    {
        storage =Database.GetLong("Storage",0);
        me = this;
        txt.text = ItemPrice.Cash(storage);
        time = 1;
    }
    void Update()
    {
        time -= Time.deltaTime;
        if(time<=0)
        {
            time = 1;
            Database.SetLong("Storage", storage);
        }
    }
    public static void AddDigg (float base_speed, long capacity)
    {
        // The amount is speed times capacity, five times larger during a mine boost, then
        // truncated: 0.5 and 10 give 5, or 25 when boosted.
        base_speed *= capacity;
        if(me.mn.boost >0)
        {
            base_speed *= 5;
        }
        storage += (long)base_speed;
        me.txt.text = ItemPrice.Cash(storage);
    }
    public static void RemoveAmount (long amount)
    {
        storage = storage - amount;
        me.txt.text = ItemPrice.Cash(storage);
    }
}
