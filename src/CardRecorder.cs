/*
 * Saves and restores the factory card list. RecordChild writes each child's prefab name, plus
 * state and assigned mine for robot profiles, under indexed Database keys along with a count. When
 * a saved count exists, ApplyRecording rebuilds the children from those keys during Awake.
 */
using UnityEngine;

public class CardRecorder : MonoBehaviour {

    public static CardRecorder me;
    public Factory factory;

    public static long max_power;
    public static int num_of_rec = 0;

    void Awake()
    {
        me = this;
        max_power = Database.GetLong("max_power", 0);
        if (Database.HasKey("num_of_cards"))
        {
            ApplyRecording();
        }
    }

    public static void Record()
    {
        // The 0.1 s delay lets objects destroyed this frame leave the hierarchy before the
        // children are counted.
        me.Invoke("RecordChild", 0.1f);
    }

    void RecordChild()
    {
        Database.SetLong("num_of_cards", transform.childCount);
        for (int i = 0; i < transform.childCount; i++)
        {
            // "(Clone)" is stripped so the name matches the prefab path that ApplyRecording loads.
            string name = transform.GetChild(i).name.Replace("(Clone)", string.Empty);
            Database.SetString("child_name_" + i, name);  

            if(name.Contains("Profile"))
            {
                RobotProfile rp = transform.GetChild(i).GetComponent<RobotProfile>();
                Database.SetLong("child_status_" + i, rp.state);
                Database.SetLong("child_mine_" + i, rp.assigned_mine);
            }
        }
    }

    void ApplyRecording()
    {
        // The first child is detached before Destroy, because Destroy only takes effect at the end
        // of the frame and the child would otherwise stay among the rebuilt children.
        Transform trans = transform.GetChild(0);
        trans.parent = transform.parent;
        Destroy(trans.gameObject);
        long num = Database.GetLong("num_of_cards", 0);
        num_of_rec = 0;
        for (int i = 0; i < num; i++)
        {
            string name = Database.GetString("child_name_" + i, string.Empty);

            if (name.Contains("Profile"))
            {
                // Profiles load from Resources/RobotProfile; every other card loads from
                // Resources/Prefabs.
                RobotProfile rp = Instantiate(Resources.Load<GameObject>("RobotProfile/" + name), transform).GetComponent<RobotProfile>();
                rp.SetState(Database.GetLong("child_status_" + i, 0), Database.GetLong("child_mine_" + i, 0));
            }
            else
            {
                Instantiate(Resources.Load<GameObject>("Prefabs/" + name), transform);
            }
            // tools_count becomes the saved count minus one, so 6 saved cards give 5.
            factory.tools_count = num-1;
        }
    }
}
