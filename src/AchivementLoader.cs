using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one achievement row for each robot level on screen.
/// </summary>
public class AchivementLoader : MonoBehaviour
{
    public static long max_robot;
    public static List<Achivement> a_lst;

    void Start()
    {
        a_lst = new List<Achivement>();
        max_robot = RobotProfile.max_robot;
        for (int i = 1; i <= 25; i++)
        {
            Achivement a = Instantiate(Resources.Load<GameObject>("Prefabs/achievement"), transform).GetComponent<Achivement>();
            a.robot_id = i;
        }
    }
}
