/*
 * Shows the player's picture loaded from Resources at Pic/ plus the picture index, and, when those
 * fields are assigned, the player name and total coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateProfilePic : MonoBehaviour {
    public Image img;
    public Text text;
    public Text total;
    void Start ()
    {
        UpdateImage();
    }
    public void UpdateImage ()
    {
        img.sprite = Resources.Load<Sprite>("Pic/" + PlayerProfile.pic_index);
        if (text != null)
        {
            text.text = PlayerProfile.player_name;
        }
        if (total != null)
        {
            total.text = ItemPrice.Cash(CoinManager.total_coins);
        }
    }
}
