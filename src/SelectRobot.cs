using UnityEngine;

/// <summary>
/// The robot shop. Levels up to current_robot sell for coins, the ones above for diamonds.
/// </summary>
public class SelectRobot : MonoBehaviour
{
    public static long current_robot;

    void Awake()
    {
        // Set before the RobotBoard rows start, so every level reached sells for coins.
        current_robot = RobotProfile.max_robot;
        if (current_robot < 1)
        {
            current_robot = 1;
        }
    }
}
