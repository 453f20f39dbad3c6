/*
 * Records in the static da the instance the pointer is over, and clears it just after the pointer
 * leaves. PlayAnimation opens the animator, pays the robot's price as coins with a floating coin
 * popup, and sets the drag checker's timer to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DeleteAdapter : MonoBehaviour , IPointerEnterHandler , IPointerExitHandler
{
    public static DeleteAdapter da;

    public void OnPointerEnter(PointerEventData eventData)
    {
        da = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // The 0.01 s delay keeps da pointing at this instance briefly after exit, so code that
        // runs right after the pointer leaves can still read it.
        Invoke("AfterUp", 0.01f);
    }

    void AfterUp()
    {
        da = null;
    }

    public void PlayAnimation(int robotId)
    {
        GetComponent<Animator>().SetTrigger("Open");
        CoinManager.AddCoins(ItemPrice.RobotCoast(robotId));
        Dialog.MakeCoins(transform.position, ItemPrice.RobotCoast(robotId));

        Object.FindObjectOfType<CheckDrag>().timer = 1;
    }
}
