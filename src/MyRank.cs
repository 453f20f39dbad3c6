using UnityEngine;
using UnityEngine.UI;

public class MyRank : MonoBehaviour
{
    public Text rank;
    public Image img;

    void Start()
    {
        // Cast to float so the fill is a fraction between them rather than integer division.
        img.fillAmount = (float)PlayerRank.current_amount / PlayerRank.target_amount;
        rank.text = PlayerRank.rank.ToString();
    }

    void Update()
    {
        
    }
}
