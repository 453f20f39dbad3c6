/*
 * An empty factory slot button: in Awake it tells Factory a space exists, and on destroy it gives
 * that space back. Tapping opens the SelectRobot dialog with buy as the callback. buy or AddGift
 * stores the slot's sibling index in the static sibling, fills the slot through Factory and
 * destroys the slot. Pointer enter and exit keep ar set to the slot under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class AddRobot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    public static int sibling;

    public static AddRobot ar;

    public Text amount;

    void Awake()
    {
        FindObjectOfType<Factory>().AddSpace();
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Tap();
            RobotBoard.ors = buy;
            Dialog.Open("SelectRobot");
        });

        UpdatePrice();
    }

    public void UpdatePrice()
    {
    }

    public void buy(int i)
    {
        // The index goes into a static so it outlives this object, which is destroyed just after.
        sibling = GetComponent<RectTransform>().GetSiblingIndex();
        FindObjectOfType<Factory>().AddRobotSloat(i);
        Destroy(gameObject);
        // Record saves after a 0.1 s delay, by which time this destroyed slot has left the
        // hierarchy.
        CardRecorder.Record();
        AudioManager.Fx("gen");
        Achivement.AddAchievement(i);
    }

    void OnDestroy()
    {
        // FindObjectOfType can return null while the scene is being torn down, so the null check
        // is needed.
        Factory ft = FindObjectOfType<Factory>();
        if (ft != null)
        {
            ft.SubtractSpace();
        }
    }

    public void AddGift()
    {
        sibling = GetComponent<RectTransform>().GetSiblingIndex();
        FindObjectOfType<Factory>().AddGiftRobot();
        Destroy(gameObject);
        AudioManager.Fx("gen");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ar = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Clearing is delayed so that entering a neighbouring slot, which sets ar first, is not
        // undone.
        Invoke("Release", 0.01f);
    }

    void Release()
    {
        // A slot entered meanwhile keeps its place.
        if (ar == this) ar = null;
    }
}
