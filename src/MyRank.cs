using UnityEngine;
using UnityEngine.UI;

public class MyRank : MonoBehaviour
{
    public Text rank;
    public Image img;

    void Start()
    {
        // Both values are cast to float so the fill is a fraction between them rather than integer
        // division.
        img.fillAmount = (float)PlayerRank.current_amount / (float)PlayerRank.target_amount;
        rank.text = PlayerRank.rank.ToString();
    }

    void Update()
    {
        
    }
}
