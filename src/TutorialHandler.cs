/*
 * Drives a fifteen-step tutorial whose progress is saved in Database: Update polls a condition for
 * the current step, and UpdateState advances and saves the step and fires the animator trigger
 * named after the next number. Reaching 15 hides the tutorial canvas and stops polling. Step 0
 * waits with the component disabled until Begin is called. The static active flag tells other code
 * whether the tutorial is running.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {
    public static bool active;
    long curr_state;
    public GameObject tutorial_canva;
    public Animator tutorial_animation;
    public Mine m;
    public Truck t;
    public bool level_raised;
	// Use this for initialization
	void Start () {
        curr_state = Database.GetLong("TutorialState",0);
        curr_state = convert(curr_state);
        if(curr_state < 15)
        {
            active = true;
            tutorial_canva.SetActive(true);
            // At step 0 only the intro trigger "0" plays and Update stays off until Begin; any
            // later step resumes by playing trigger step+1, the same one UpdateState would have
            // fired.
            if(curr_state == 0)
            {
                tutorial_animation.SetTrigger(curr_state.ToString());
                enabled = false;
            } else
            {
                tutorial_animation.SetTrigger((curr_state + 1).ToString());
            }
        }
        else
        {
            active = false;
            enabled = false;
        }
    }
    public void Begin ()
    {
        tutorial_animation.SetTrigger((curr_state + 1).ToString());
        enabled = true;
    }
	// Update is called once per frame
	void Update () {
        long i = curr_state;
        if (i >= 0 && i <=14)
        {
            // Most steps wait for a dialog to open or close; steps 3 and 8 wait for one and then
            // more than one RobotProfile, and steps 12 to 14 wait on mine power, truck init and
            // the truck boost.
            switch (i)
            {
                case 0:
                    if (Dialog.isOpen)
                        UpdateState();
                    break;
                case 1:
                    if (!Dialog.isOpen)
                        UpdateState();
                    break;
                case 2:
                    if (Dialog.isOpen)
                        UpdateState();
                    break;
                case 3:
                    RobotProfile rp = FindObjectOfType<RobotProfile>();
                    if (rp != null)
                    {
                        UpdateState();
                    }
                    break;
                case 4:
                    if (!Dialog.isOpen)
                        UpdateState();
                    break;
                case 5:
                    if (Dialog.isOpen)
                        UpdateState();
                    break;
                case 6:
                    if (!Dialog.isOpen)
                        UpdateState();
                    break;
                case 7:
                    if (Dialog.isOpen)
                        UpdateState();
                    break;
                case 8:
                    RobotProfile[] rps = FindObjectsOfType<RobotProfile>();
                    if(rps.Length>1)
                    {
                        UpdateState();
                    }
                    break;
                case 9:
                    if (!Dialog.isOpen)
                        UpdateState();
                    break;
                // Step 10 has two phases: once exactly one RobotProfile remains it plays "pause"
                // and sets level_raised, after which an open dialog advances it.
                case 10:
                    if (!level_raised)
                    {
                        RobotProfile[] rp2 = FindObjectsOfType<RobotProfile>();
                        if (rp2.Length == 1)
                        {
                            tutorial_animation.SetTrigger("pause");
                            level_raised = true;
                        }
                    }
                    else
                    {
                        if (Dialog.isOpen)
                            UpdateState();
                    }
                    break;
                case 11:
                    if (!Dialog.isOpen)
                        UpdateState();
                    break;
                case 12:
                    if (m.power > 0)
                    {
                        UpdateState();
                    }
                    break;
                case 13:
                    if (Truck.is_init)
                    {
                        UpdateState();
                    }
                    break;
                case 14:
                    if(t.boost_speed)
                    {
                        UpdateState();
                    }
                    break;
                

            }
        }
    }
    public void UpdateState ()
    {
        curr_state++;
        // Saved before the trigger fires, so a restart resumes at the new step.
        Database.SetLong("TutorialState", curr_state);
        if (curr_state < 15)
        {
            active = true;
            tutorial_canva.SetActive(true);
            tutorial_animation.SetTrigger((curr_state + 1).ToString());
        }
        else
        {
            active = false;
            tutorial_canva.SetActive(false);
            enabled = false;
        }
    }
    /// <summary>
    /// Maps some saved steps to a neighbour: 1 to 0, 3 to 2, 6 to 5 and 8 to 7 move back, while 4
    /// to 5, 9 to 10 and 11 to 12 move ahead; all other values, including 2, 5, 7 and 10, pass
    /// through unchanged.
    /// </summary>
    public int convert (long index)
    {
        if (index >= 1 && index <= 11)
        {
            switch (index-1)
            {
                case 0:
                    return 0;
                case 2:
                    return 2;
                case 3:
                    return 5;
                case 5:
                    return 5;
                case 7:
                    return 7;
                case 8:
                    return 10;
                case 10:
                    return 12;
            }
        }
        return (int)index;
    }
}
