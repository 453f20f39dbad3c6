/*
 * Tracks two persisted notification counts and shows their sum on a badge, hiding the badge when
 * the sum is zero. The static methods change one count, save it under its own key and refresh the
 * badge through the instance stored in Awake, so they need that instance to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationCounter : MonoBehaviour
{

    public Text count_txt;

    public static long notification_count1;
    public static long notification_count2;

    static NotificationCounter me;

    public Transform img;

    void Awake()
    {
        me = this;
        notification_count1 = Database.GetLong("notification_count", 0);
        notification_count2 = Database.GetLong("notification_count2", 0);
        SetValues();
    }

    void SetValues()
    {
        long total_tn = notification_count1 + notification_count2;
        if (total_tn == 0)
        {
            // Scaling to zero hides the badge, and the text keeps its old value until a nonzero
            // sum rewrites it.
            img.localScale = Vector3.zero;
            return;
        }

        img.localScale = Vector3.one;
        count_txt.text = total_tn.ToString ();

    }

    public static void count()
    {
        notification_count1++;
        Database.SetLong("notification_count", notification_count1);
        me.SetValues();
    }

    public static void Claim()
    {
        notification_count1--;
        Database.SetLong("notification_count", notification_count1);
        me.SetValues();
    }

    public static void count2()
    {
        notification_count2++;
        Database.SetLong("notification_count2", notification_count2);
        me.SetValues();
    }

    public static void Claim2()
    {
        notification_count2--;
        Database.SetLong("notification_count2", notification_count2);
        me.SetValues();
    }
}
