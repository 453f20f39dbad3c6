/*
 * Shows the factory price on a buy button and dims the button when coins fall short. Buy either
 * swaps the current dialog for "NotEnoughCoins", or invokes onPurchase and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class FactoryPurchase : MonoBehaviour
{
    
    public static OnPurchase onPurchase;

    public delegate void OnPurchase();
    public Text label;
    public HorizontalLayoutGroup hlg;
    public Image img;

    /// <summary>
    /// The price captured in Start, used for the label and for dimming.
    /// </summary>
    long coast;

    bool state = true;

    void Start()
    {
        coast = ItemPrice.factory;
        label.text = ItemPrice.Cash(coast);
        Invoke(nameof(Set), 0.1f);
    }

    void Set()
    {
        hlg.spacing = 12;
    }

    public void Buy()
    {
        // The check reads ItemPrice.factory as it is now, while the label and dimming use the
        // coast value captured in Start.
        if(CoinManager.GetCoins() < ItemPrice.factory)
        {
            Dialog.Close();
            Dialog.Open("NotEnoughCoins");
        }
        else
        {
            // onPurchase must be assigned before Buy runs, because invoking a null delegate
            // throws.
            onPurchase();
            Dialog.Close();
        }
        
    }

    void Update()
    {
        if(!state)
        {
            if(CoinManager.coins >= coast)
            {
                state = true;
                img.color = Color.white;
            }
        }
        else
        {
            if(CoinManager.coins < coast)
            {
                state = false;
                img.color = new Color(1, 1, 1, 0.5f);
            }
        }
    }
    
}
