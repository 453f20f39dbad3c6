/*
 * A gift robot counts down 5 seconds with a fill and an mm:ss label, and triggers "Attension" at 1
 * second left. A click or the timeout does the same thing. It lengthens the next gift interval,
 * records its sibling index, has the Factory spawn a robot there, destroys itself, records cards
 * and plays "Coin".
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftRobot : MonoBehaviour
{
    public Image fill;
    public Text amount;
    float remain_second = 5;
    bool played;

    public static int sibling;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(()=>
        {
            ItemPrice.UpgradeGift();
            // sibling must be set before AddRobotGift, which reads it to place the new robot.
            sibling = GetComponent<RectTransform>().GetSiblingIndex();
            FindObjectOfType<Factory>().AddRobotGift();
            Destroy(this.gameObject);
            CardRecorder.Record();
            AudioManager.Fx("Coin");
        });
    }

    void Update()
    {
        if(remain_second > 0)
        {
            remain_second -= Time.deltaTime;

            // The cast drops the fraction, so 4.7 s shows "00:04".
            amount.text = ToTime((int)remain_second);
            fill.fillAmount = (5 - remain_second) / 5;
            

            if(remain_second <= 1 && !played)
            {
                played = true;
                GetComponent<Animator>().SetTrigger("Attension");
            }

            if(remain_second <= 0)
            {
                ItemPrice.UpgradeGift();
                sibling = GetComponent<RectTransform>().GetSiblingIndex();
                FindObjectOfType<Factory>().AddRobotGift();
                Destroy(this.gameObject);
                CardRecorder.Record();
                AudioManager.Fx("Coin");
            }
        }
         

    }

    public string ToTime(int s)
    {
        var m = s / 60;
        s = s % 60;
        var res = m.ToString().PadLeft(2, '0');
        res += ":" + s.ToString().PadLeft(2, '0');
        return res;
    }
}
