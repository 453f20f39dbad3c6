/*
 * Shows one daily quest card. Progress toward 20 is stored under "daily"+robot_id and the claim
 * flag under "daily_claimed"+robot_id. Cards add themselves to DailyQuestLoader.dr_lst. The static
 * AddDigg counts one event for a level inside the fixed window and refreshes every card. Claim
 * pays coast diamonds, derived from the level's capacity, and marks the card claimed so it moves
 * to the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyQuest : MonoBehaviour {

    public int robot_id;
    public Image robot_image;
    public Image fill;
    public Text hint_text;
    public Image btn_image;
    bool Claimed;
    long amount;
    Button btn;
    public GameObject gb;

    #region Holders
    public Sprite availble;
    public Sprite progress;
    #endregion

    public static bool initiated;
    public static long initiated_max_robot;
    public GameObject claim_text;
    public long coast;
    public Text coast_txt;

    void Start()
    {
        coast = ItemPrice.CashRound(ItemPrice.RobotCapacity2(robot_id));
        coast_txt.text = ItemPrice.Cash(coast);

        DailyQuestLoader.dr_lst.Add(this);
        robot_image.sprite = Resources.Load<Sprite>("DP/Robo" + robot_id);
        btn = btn_image.GetComponent<Button>();
        btn.onClick.AddListener(Claim);

        if (Database.GetLong("daily_claimed" + robot_id, 0) == 1)
        {
            Claimed = true;
        }

        amount = Database.GetLong("daily" + robot_id, 0);
        RelativeUpdate();
    }

    void RelativeUpdate()
    {
        amount = Database.GetLong("daily" + robot_id, 0);
        // The target is fixed at 20, so 5 shows "5/20" and a fill of 0.25.
        hint_text.text = amount + "/20";
        fill.fillAmount = amount / 20f;
        SetButton();
    }

    public void SetButton()
    {
        // Claimed cards go last; unclaimed finished cards go first in the branch below.
        if(Claimed)
        {
            gb.SetActive(true);
            claim_text.SetActive(false);
            GetComponent<RectTransform>().SetAsLastSibling();
        }
        if (amount >= 20)
        {
            btn_image.sprite = availble;
            btn.enabled = true;
            if (!Claimed)
            {
                GetComponent<RectTransform>().SetAsFirstSibling();
            }
        }
        else
        {
            btn_image.sprite = progress;
            btn.enabled = false;
        }
    }

    public static void AddDigg(int id)
    {
        // Nothing counts until level 3 robots exist.
        if (RobotProfile.max_robot < 3)
        {
            return;
        }


        // The window is fixed once until DailyReward.Next clears initiated. Its top is the highest
        // level, less one when that level is above 3: a maximum of 6 gives 5.
        if (!initiated)
        {
            initiated = true;
            initiated_max_robot = RobotProfile.max_robot;
            if(initiated_max_robot > 3)
            {
                initiated_max_robot--;
            }
        }


        // Only ids from initiated_max_robot-2 to initiated_max_robot count; with 5, that is 3, 4
        // and 5.
        if (id < initiated_max_robot - 2 || id > initiated_max_robot)
        {
            return;
        }

        long amount = Database.GetLong("daily" + id, 0);
        // Counting stops at 20, and the notification fires only on the step that reaches it.
        if (amount < 20)
        {
            amount++;
            if (amount == 20)
            {
                GamePlay.Show();
                NotificationCounter.count();
            }
            Database.SetLong("daily" + id, amount);

            // With no card list, the count is still saved and only the refresh is skipped.
            if (DailyQuestLoader.dr_lst == null)
            {
                return;
            }

            foreach (DailyQuest da in DailyQuestLoader.dr_lst)
            {
                da.RelativeUpdate();
            }
        }
    }
    void OnDestroy()
    {
        DailyQuestLoader.dr_lst.Remove(this);
    }

    public void Claim()
    {
        Database.SetLong("daily_claimed" + robot_id, 1);
        GameObject gb = Instantiate(Resources.Load<GameObject>("Prefabs/MakeDiamonds"), btn.transform.position, Quaternion.identity, DailyQuestLoader.me);
        gb.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = ItemPrice.Cash(coast);
        Destroy(gb, 1f);
        AudioManager.Fx("Coin");
        DiamondManager.AddDiamonds(coast);
        Claimed = true;
        SetButton();
        NotificationCounter.Claim();
    }
}
