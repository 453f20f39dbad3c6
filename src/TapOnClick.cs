/*
 * Hooks the tap sound to this button's click and switches it to animated transitions using the
 * "Button" controller loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TapOnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Button>().onClick.AddListener(AudioManager.Tap);
        Animator a= gameObject.AddComponent<Animator>();
        a.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Button");
        GetComponent<Button>().transition = Selectable.Transition.Animation;
    }
}
