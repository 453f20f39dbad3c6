/*
 * Tracks the truck count and shows an upgrade hint when the mine outproduces the fleet; Upgrade
 * raises capacity, adds a truck up to three and refreshes the hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransportUpgrade : MonoBehaviour {
	public Text mine_level;
	public Text transport_level;
	public static int t_lvl;
	public static int m_lvl;
	public GameObject upgrade_hint;
	public Mine m;
	public static long max_sell;
	public static int num_of_trucks;

	public Text capacity;
	public Text amount;
	public GameObject check;
	public GameObject text;

	// Use this for initialization
	void Start () {
        // The stored value counts trucks beyond the first, so a stored 0 means one truck.
        num_of_trucks = (int)Database.GetLong("num_of_trucks", 0) + 1;
        RelativeUpdate();
	}
    public void RelativeUpdate ()
    {
        long cap = ItemPrice.transport_capecity * num_of_trucks;
        // Capacity 100 with 2 trucks gives a limit of 40, so a power of 50 shows the hint.
        float limit = cap / 5f;
        if (limit < m.power)
        {
            upgrade_hint.SetActive(true);
        }
        else
        {
            upgrade_hint.SetActive(false);
        }
    }
    public void Upgrade ()
    {
        ItemPrice.UpgradeTransportCapecity();
        if(num_of_trucks<3)
        {
            num_of_trucks++;
            Database.SetLong("num_of_trucks", num_of_trucks - 1);
        }
        RelativeUpdate();
    }
    public void Open ()
    {
        Dialog.Open("UpgradeMenu");
    }
}
