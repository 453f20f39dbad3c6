/*
 * Fills a transport upgrade dialog with the truck count, the capacity and a price of ten times the
 * current capacity. Update keeps state in step with whether coins cover that price and dims the
 * image when they don't. Upgrade then either opens the confirmation object or swaps the dialog for
 * NotEnoughCoins, and Buy charges the price and runs TransportUpgrade.Upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenu : MonoBehaviour {
    public Text num_of_trucks;
    public Text capacity;
    public Text price;
    public Text price2;
    public Text lvl;
    public GameObject g;
    public Image img;
    long coast;
    bool state = true;
	// Use this for initialization
	void Start () {
        num_of_trucks.text = TransportUpgrade.num_of_trucks.ToString();
        if(TransportUpgrade.num_of_trucks<3)
        {
            num_of_trucks.text += " <color=#00ffffff> (+1)</color>";
        }
        else
        {
            num_of_trucks.text += " <color=#00ffffff> (MAX)</color>";
        }
        capacity.text = ItemPrice.Cash(ItemPrice.transport_capecity) + " <color=#00ffffff> (+" + ItemPrice.Cash(ItemPrice.truck_price -90) + ")</color>";
        // Capacity 100 makes the price 1000.
        coast = ItemPrice.transport_capecity * 10;
        price.text = ItemPrice.Cash(coast);
        price2.text = "Do you want to spent "+price.text + " coins to upgrade?";
	}
	public void Upgrade ()
    {
        if (!state)
        {
            Dialog.Close();
            Dialog.Open("NotEnoughCoins");
        }
        else
        {
            g.SetActive(true);
        }
    }
    public void Buy ()
    {
        CoinManager.GrabCoins(coast);
        FindObjectOfType<TransportUpgrade>().Upgrade();
        Dialog.Close();
    }
    public void Cancel ()
    {
        Dialog.Close();
    }
	/// <summary>
	/// The color changes only when affordability flips, not every frame.
	/// </summary>
	void Update ()
    {
        if (!state)
        {
            if (CoinManager.coins >= coast)
            {
                state = true;
                img.color = Color.white;
            }
        }
        else
        {
            if (CoinManager.coins < coast)
            {
                state = false;
                img.color = new Color(1,1,1,0.5f);
            }
        }
    }
}
