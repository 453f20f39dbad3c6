/*
 * Hides this Image while the mouse button is held and shows it again on release.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialHelper : MonoBehaviour
{
    Image img;
    void Start ()
    {
        img = GetComponent<Image>();
    }
    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            img.enabled = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            img.enabled = true;
        }
    }
}
