/*
 * Shows go while the mine's boost is positive and hides it once boost runs out. is_active makes
 * SetActive run only when that state changes, not every frame.
 */
using UnityEngine;

public class BoosterSimulator : MonoBehaviour {

    public GameObject go;
    public Mine mn;

    bool is_active;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(!is_active)
        {
            if(mn.boost > 0f)
            {
                is_active = true;
                go.SetActive(true);
            }
        }
        else
        {
            if (mn.boost <= 0f)
            {
                is_active = false;
                go.SetActive(false);
            }
        }
	}
}
