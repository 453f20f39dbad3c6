/*
 * Manages the robot grid under this transform by spawning empty slots, robot profiles and gift
 * robots from Resources at chosen sibling positions. Update counts gift_time down. When it runs
 * out, a gift waits until no dialog or tutorial has been active for 0.5 s and space_count is
 * positive, and then AddRobot spawns it. space_count is kept by callers through AddSpace and
 * SubtractSpace.
 */
using UnityEngine;
using UnityEngine.UI;


public class Factory : MonoBehaviour
{
    public long tools_count;
    public int space_count;

    bool gift_is_ready;
    public float gift_time;

    /// <summary>
    /// At most 15 slots are added. Reaching 15 sets Tools.full.
    /// </summary>
    public void AddTools()
    {
        if(tools_count < 15)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/AddRobot"), this.transform);
            tools_count++;
        }

        if(tools_count == 15)
        {
            Tools.full = true;
        }
    }

    void Start()
    {
        // The gift countdown starts only when no gift robot is already in the scene. Otherwise
        // gift_time stays at its default of 0.
        if(FindObjectOfType<GiftRobot>() == null)
        {
            gift_time = ItemPrice.gift;
        }
    }

    float dialog_wait;

    void Update()
    {
        if(gift_time > 0)
        {
            gift_time -= Time.deltaTime;
            if(gift_time <= 0)
            {
                gift_is_ready = true;
            }
        }


        // Any open dialog or active tutorial resets the 0.5 s grace delay, so a gift appears only
        // after the screen has been clear for that long.
        if(Dialog.isOpen || TutorialHandler.active)
        {
            dialog_wait = 0.5f;
            return;
        }
        
        if(dialog_wait > 0)
        {
            dialog_wait -= Time.deltaTime;
        }

        if(dialog_wait > 0) return;

        // A ready gift stays pending until a free space exists.
        if(gift_is_ready && space_count > 0)
        {
            gift_is_ready = false;
            FindObjectOfType<AddRobot>().AddGift();
            CardRecorder.Record();
        }
    }

    public void AddSpace()
    {
        space_count++;
    }

    public void AddRobotSloat(int i)
    {
        var ob = Instantiate(Resources.Load<GameObject>("RobotProfile/Profile" + i),
                 this.transform);

        ob.GetComponent<RectTransform>().SetSiblingIndex(AddRobot.sibling);
        
    }

    public void ClearTool(int index)
    {
        Instantiate(Resources.Load<GameObject>("Prefabs/AddRobot"), this.transform)
        .GetComponent<RectTransform>().SetSiblingIndex(index);
    }

    /// <summary>
    /// A merge spawns the next id's profile at the merged slot's index and plays its "merge"
    /// animation.
    /// </summary>
    public void Merge(int id, int index)
    {
        var ob = Instantiate(Resources.Load<GameObject>("RobotProfile/Profile" + (id + 1)),
                       this.transform);
        
        ob.GetComponent<RectTransform>().SetSiblingIndex(index);
        ob.GetComponent<Animator>().SetTrigger("merge");
    }

    public void SubtractSpace()
    {
        space_count--;
    }

    public void AddGiftRobot()
    {
        Instantiate(Resources.Load<GameObject>("Prefabs/GiftRobot"), transform)
            .GetComponent<RectTransform>().SetSiblingIndex(AddRobot.sibling);
    }

    /// <summary>
    /// Picks the gift's profile id from the stored robot level. Levels 0–3 give 1, 4–6 give 2, 7–9
    /// give 3, 10–12 give 4, 13–15 give 5, 16–18 give 6, 19–21 give 7, 22–24 give 9, and above 24
    /// give 11. For example, level 17 gives 6.
    /// </summary>
    public void AddRobotGift()
    {
        var lvl = Database.GetLong("rorbotlevel", 0);
        int index = 1;
        if (lvl > 24)
        {
            index = 11;
        }
        else if (lvl > 21)
        {

            index = 9;
        }
        else if (lvl > 18)
        {

            index = 7;
        }
        else if (lvl > 15)
        {
            index = 6;
        }
        else if (lvl > 12)
        {

            index = 5;
        }
        else if (lvl > 9)
        {
            index = 4;
        }
        else if(lvl > 6)
        {
            index = 3;
        }
        else if(lvl > 3)
        {
            index = 2;
        }

        // The chosen robot id is credited as an achievement before its profile is spawned.
        Achivement.AddAchievement(index);

        var ob = Instantiate(Resources.Load<GameObject>("RobotProfile/Profile" + index),
                 this.transform);

        // Uses the index GiftRobot stored just before destroying itself, so the new robot takes
        // the gift's place.
        ob.GetComponent<RectTransform>().SetSiblingIndex(GiftRobot.sibling);
        
    }
}
