/*
 * Builds the daily quest screen. It fixes the level window, then makes three dailyquest cards for
 * levels max_robot-2 to max_robot. While the screen is open it forces GamePlay.request_show to
 * false every frame, and it calls GamePlay.hide on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyQuestLoader : MonoBehaviour
{

    public static long max_robot;
    public static List<DailyQuest> dr_lst;
    public static Transform me;

    void Start()
    {
        GamePlay.request_show = false;
        me = transform.parent;
        // The list is recreated before any card is made; each card adds itself in its own Start.
        dr_lst = new List<DailyQuest>();

        // Fixes the range the same way as AddDigg so both agree, once level 3 robots exist.
        if (!DailyQuest.initiated && RobotProfile.max_robot >= 3)
        {
            DailyQuest.initiated = true;
            DailyQuest.initiated_max_robot = RobotProfile.max_robot;
            if (DailyQuest.initiated_max_robot > 3)
            {
                DailyQuest.initiated_max_robot--;
            }
        }
        max_robot = DailyQuest.initiated_max_robot;
        // With max_robot 5, i runs 2, 3, 4, giving robot ids 3, 4, 5, the same ids AddDigg
        // accepts.
        long start_point = max_robot - 3;
        for (int i = (int)start_point; i < max_robot; i++)
        {
            DailyQuest g = Instantiate(Resources.Load<GameObject>("Prefabs/dailyquest"), transform).GetComponent<DailyQuest>();
            
            // This is set before the card's Start runs, which reads robot_id.
            g.robot_id = i + 1;
        }
    }

    void OnDestroy()
    {
        GamePlay.hide();
    }


    void Update()
    {
        GamePlay.request_show = false;
    }
}
