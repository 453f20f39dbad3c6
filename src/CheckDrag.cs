/*
 * Shows g while a robot is being dragged and keeps it visible for about 0.2 s after dragging
 * stops.
 */
using UnityEngine;

public class CheckDrag : MonoBehaviour {

    public bool ha_on;
    public GameObject g;
    public float timer;

    void Update()
    {
        if(ha_on)
        {
            if (RobotProfile.is_dragging)
            {
                // While dragging, this addition cancels the subtraction below, so the timer holds.
                // Once dragging ends, it counts down and g hides at zero.
                timer += Time.deltaTime;
            }
            if(timer <= 0f)
            {
                ha_on = false;
                g.SetActive(false);
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
        else
        {
            if (RobotProfile.is_dragging)
            {
                g.SetActive(true);
                ha_on = true;
                timer = 0.2f;
            }
        }
    }
}
