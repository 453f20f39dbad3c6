using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the number it is given on its Text.
/// </summary>
public class SetNumber : MonoBehaviour
{
    public void Set(long number)
    {
        GetComponent<Text>().text = number.ToString();
    }
}
