/*
 * Clicking registers Buy as the Factory dialog's purchase callback and opens that dialog; Buy
 * charges the factory price, raises it, adds tools to the Factory and records the change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Tools : MonoBehaviour {
    public static bool full;
    public Text amount;
    // Use this for initialization
    void Start () {
        full = false;
        GetComponent<Button>().onClick.AddListener(delegate {
            FactoryPurchase.onPurchase = Buy;
            Dialog.Open("Factory");
        });
        UpdatePrice();
	}
	public void UpdatePrice ()
    {
        amount.text = ItemPrice.Cash(ItemPrice.factory);
    }
    public void Buy ()
    {
        
        CoinManager.GrabCoins(ItemPrice.factory);
        ItemPrice.UpgradeFactory();
        FindObjectOfType<Factory>().AddTools();
        // While full is false the button moves to the end of its siblings; once full is true the
        // button is removed.
        if (!full)
        {
            GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            Destroy(gameObject);
        }
        CardRecorder.Record();
    }
}
