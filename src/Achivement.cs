/*
 * Shows one robot level's achievement card: a stored count under "achievement"+robot_id, a target
 * from ItemPrice, a diamond reward scaled from that target, and a claim button that is enabled
 * only once the target is met. Each card adds itself to AchivementLoader.a_lst in Start and
 * removes itself in OnDestroy. The static AddAchievement, which AddRobot.buy calls, raises the
 * stored count and then refreshes every listed card. Claim pays the reward in diamonds, asks
 * ItemPrice to raise the target and redraws the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achivement : MonoBehaviour {

    public int robot_id;
    public Image robot_image;
    public Text hint_text;
    public Text progress_txt;
    public Text reward;
    public Image btn_image;
    public GameObject image;
    public GameObject mark;
    long max_amount, reward_amount;
    public Image fill;

    long amount;
    Button btn;

    #region Holders
    public Sprite availble;
    public Sprite progress;
    #endregion

    void Start()
    {
        robot_image.sprite = Resources.Load<Sprite>("DP/Robo" + robot_id);
        // Levels above AchivementLoader.max_robot show the lock image and mark.
        if (robot_id > AchivementLoader.max_robot)
        {
            image.SetActive(true);
            mark.SetActive(true);
        }
        AchivementLoader.a_lst.Add(this);

        btn = btn_image.GetComponent<Button>();
        btn.onClick.AddListener(Claim);
        RelativeUpdate();
    }

    void RelativeUpdate()
    {
        amount = Database.GetLong("achievement" + robot_id, 0);
        max_amount = ItemPrice.GetMaxAchievement(robot_id);
        // Reward tiers: a target of 10 pays one capacity unit, 50 pays five and 250 or more pays
        // 25. For example, capacity 40 with a target of 50 gives CashRound(200). Any other target
        // leaves reward_amount unchanged from its earlier value.
        if (max_amount == 10)
        {
            reward_amount = ItemPrice.CashRound(ItemPrice.RobotCapacity2(robot_id));
        }
        else if (max_amount == 50)
        {
            reward_amount = ItemPrice.CashRound(ItemPrice.RobotCapacity2(robot_id) * 5);
        }
        else if (max_amount >= 250)
        {
            reward_amount = ItemPrice.CashRound(ItemPrice.RobotCapacity2(robot_id) * 25);
        }
        reward.text = ItemPrice.Cash(reward_amount);
        progress_txt.text = amount + "/" + max_amount;
        // The float cast avoids integer division, so 7 of 10 gives 0.7.
        fill.fillAmount = amount / (float)max_amount;
        hint_text.text = "Get " + max_amount + " robot of level " + robot_id + " in work shop.";
        SetButton();
    }

    public void SetButton()
    {
        if (amount >= max_amount)
        {
            // Claimable cards move to the top of their list.
            GetComponent<RectTransform>().SetAsFirstSibling();
            btn_image.sprite = availble;
            btn.enabled = true;
        }
        else
        {
            btn_image.sprite = progress;
            btn.enabled = false;
        }
    }

    public static void AddAchievement(int id)
    {
        long amount = Database.GetLong("achievement" + id, 0);
        amount++;
        Database.SetLong("achievement" + id, amount);
        long Maximum_Amount = ItemPrice.GetMaxAchievement(id);
        // The test is equality, so the notification fires only on the purchase that reaches the
        // target and not on later ones.
        if (amount == Maximum_Amount)
        {
            GamePlay.Show();
            NotificationCounter.count2();
        }
        // With no card list, the count is still saved and only the refresh is skipped.
        if (AchivementLoader.a_lst == null)
        {
            return;
        }

        foreach (Achivement da in AchivementLoader.a_lst)
        {
            da.RelativeUpdate();
        }
    }
    void OnDestroy()
    {
        AchivementLoader.a_lst.Remove(this);
    }

    public void Claim()
    {
        GameObject gb = Instantiate(Resources.Load<GameObject>("Prefabs/MakeDiamonds"), btn.transform.position, Quaternion.identity, DailyQuestLoader.me);
        gb.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = ItemPrice.Cash(reward_amount);
        DiamondManager.AddDiamonds(reward_amount);
        Destroy(gb, 1f);
        // The target is upgraded before RelativeUpdate, so the card redraws with the new target
        // and reward.
        ItemPrice.UpgradeAchievement(robot_id);
        AudioManager.Fx("Coin");
        RelativeUpdate();
        SetButton();
        NotificationCounter.Claim2();
    }
}
