/*
 * Makes its Button close the current dialog with a tap sound, and adds a TapOnClick component.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CloseTheDialog : MonoBehaviour {

    void Start()
    {
        gameObject.AddComponent<TapOnClick>();
        GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Tap();
            Dialog.Close();
        });
    }
}
