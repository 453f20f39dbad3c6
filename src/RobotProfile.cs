using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A robot card in the workshop. An idle card is dragged onto the bin, the mine, a card of the same
/// level or an empty slot; a tap on a working card calls its robot back from the mine.
/// </summary>
public class RobotProfile : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler,
    IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int id;

    /// <summary>
    /// 0 is idle in the workshop, 1 is working in the mine slot assigned_mine.
    /// </summary>
    public long state;
    public int assigned_mine;

    /// <summary>
    /// The card being dragged or placed in the mine.
    /// </summary>
    public static RobotProfile rp;

    /// <summary>
    /// The card under the pointer, cleared a moment after the pointer leaves it.
    /// </summary>
    public static RobotProfile target;

    public static bool is_dragging;

    /// <summary>
    /// The best robot level made so far.
    /// </summary>
    public static long max_robot
    {
        get { return Database.GetLong("rorbotlevel", 0); }
    }

    void Awake()
    {
        if (id > max_robot)
        {
            Database.SetLong("rorbotlevel", id);
            EarnBoost.UpdateBoost();
        }
    }

    void Start()
    {
        // A coin purchase asks for the price of the level it bought to rise.
        if (RobotBoard.request_update)
        {
            RobotBoard.request_update = false;
            ItemPrice.UpgradeRobot(id);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A working card stays where it is.
        if (state != 0)
        {
            return;
        }
        rp = this;
        is_dragging = true;
        Instantiate(Resources.Load<GameObject>("Prefabs/Radial"), transform.position, Quaternion.identity, transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    /// <summary>
    /// Drops the card on what is under the pointer: the bin sells it, the mine puts it to work, a
    /// card of the same level merges with it and an empty slot swaps places with it.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!is_dragging || rp != this)
        {
            return;
        }
        is_dragging = false;
        Factory factory = FindObjectOfType<Factory>();

        if (DeleteAdapter.da != null)
        {
            DeleteAdapter.da.PlayAnimation(id);
            factory.ClearTool(transform.GetSiblingIndex());
            Destroy(gameObject);
        }
        else if (Mine.mn != null)
        {
            Mine.robot_id = id;
            long robots = Mine.mn.num_of_robots;
            Mine.mn.Digg();
            // A full mine takes no robot.
            if (Mine.mn.num_of_robots == robots)
            {
                return;
            }
            Work(Mine.mn);
        }
        else if (target != null && target != this && target.state == 0 && target.id == id && id < 25)
        {
            // Each new card goes in at the place of the card it replaces, before that one goes.
            factory.ClearTool(transform.GetSiblingIndex());
            factory.Merge(id, target.transform.GetSiblingIndex());
            Destroy(target.gameObject);
            Destroy(gameObject);
            Achivement.AddAchievement(id + 1);
            PlayerRank.Raise(target.transform.position, id + 1);
            RateUs.Check(id + 1);
        }
        else if (AddRobot.ar != null)
        {
            int index = transform.GetSiblingIndex();
            transform.SetSiblingIndex(AddRobot.ar.transform.GetSiblingIndex());
            AddRobot.ar.transform.SetSiblingIndex(index);
        }
        else
        {
            return;
        }
        CardRecorder.Record();
    }

    /// <summary>
    /// A tap on a working card calls its robot back.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (state != 1)
        {
            return;
        }
        Mine.robot_id = id;
        FindObjectOfType<Mine>().Recall(assigned_mine);
        state = 0;
        GetComponent<Image>().color = Color.white;
        CardRecorder.Record();
    }

    /// <summary>
    /// Called when CardRecorder restores the layout; a working card puts its robot back.
    /// </summary>
    public void SetState(long state, long mine)
    {
        this.state = state;
        assigned_mine = (int)mine;
        if (state == 1)
        {
            rp = this;
            Mine.robot_id = id;
            Mine m = FindObjectOfType<Mine>();
            m.DiggAt(mine);
            CardRecorder.num_of_rec++;
            Work(m);
        }
    }

    void Work(Mine m)
    {
        state = 1;
        GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        // Robot prices are capped by the highest power the mine has reached.
        if (m.power > CardRecorder.max_power)
        {
            CardRecorder.max_power = m.power;
            Database.SetLong("max_power", m.power);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        target = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Invoke("Release", 0.01f);
    }

    void Release()
    {
        // A card entered meanwhile stays the target.
        if (target == this) target = null;
    }
}
