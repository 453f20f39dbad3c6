/*
 * Forwards the second or third truck's calls to Truck, choosing the ...3 methods when is_third is
 * set, and pays out its own loaded amount, which Truck fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class Truck2 : MonoBehaviour
{
    public Mine m;
    public Truck truck;
    public bool is_third;
    public long filled_amount;
    public void TurnIsFinished()
    {
        if (is_third)
            truck.TurnIsFinished3();
        else
        truck.TurnIsFinished2();
    }
    public void ResetTruck()
    {
        if (is_third)
            truck.ResetTruck3();
        else
            truck.ResetTruck2();
    }
    public void Filled1()
    {
        if (is_third)
            truck.Filled3();
        else
            truck.Filled2();
    }
    public void MakeIncome()
    {
        CoinManager.AddCoins(filled_amount);
        // The position is converted to screen space before it is shown.
        Dialog.MakeCoins(Camera.main.WorldToScreenPoint(transform.position), filled_amount);
    }
}
