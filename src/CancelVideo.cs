/*
 * Button that stops AdController's pending rewarded-video wait, so no show and no failure dialog
 * follows.
 */
using UnityEngine;
using UnityEngine.UI;

public class CancelVideo : MonoBehaviour {

	void Start ()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            FindObjectOfType<AdController>().Cancel();
        });
    }
}
