/*
 * Keeps a stack of popup dialogs, each loaded from Resources under "Dialogs/". The static Open and
 * Close forward to the live instance, or park requests in pending_tasks until an instance wakes
 * and drains them. After an open (0.5 s) or a close (0.25 s), the wait flag holds off further
 * actions. Requests made in that time are queued and replayed one per frame by Update, where an
 * empty string means close. Escape closes the top dialog, or opens "Quit" when nothing is open,
 * but only while the queue is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Dialog : MonoBehaviour
{
    public enum SceneType
    {
        home , game , other
    }

    public delegate void OnClose();
    public delegate void OnLoad();

    /// <summary>
    /// Set on every open and cleared only by a close that leaves the stack empty. Other components
    /// check it to pause their own logic.
    /// </summary>
    public static bool isOpen;
    Stack<GameObject> dialogs;
    public Transform high_order_canvas;
    static Dialog me;
    public Queue<string> tasks;
    public static Queue<string> pending_tasks;
    public SceneType sceneType;
    public bool wait;

    /// <summary>
    /// When set, the next close still calls the dialog's PopUp.Close, then pushes the dialog back
    /// on the stack, clears the flag and skips the close lock.
    /// </summary>
    public static bool block_popup;
    public static bool init;
    public static OnLoad onLoad;
    public Transform main_canvas;

    void Awake()
    {
        AudioListener.pause = false;
        me = this;
        // Requests made before any instance existed move into the fresh queue in their original
        // order. Init runs first so that tasks exists.
        if(pending_tasks != null)
        {
            Init();
            while(pending_tasks.Count > 0)
            {
                tasks.Enqueue(pending_tasks.Dequeue());
            }
            pending_tasks = null;
        }

        if(tasks == null)
        {
            Init();
        }
    }

    void Start()
    {
        if(onLoad != null)
        {
            onLoad();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!init)
        {
            Init();
        }

        // Nothing is dequeued while waiting or while a tutorial is active, so queued requests keep
        // their order until both clear.
        if(wait || TutorialHandler.active) return;
        
        if(tasks.Count == 0)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                if(isOpen) 
                    close();
                else
                    Open("Quit");
            }
        }
        else
        {
            var d = tasks.Dequeue();
            // An empty-string task is a deferred close. It is dropped when no dialog is open.
            if(d == string.Empty)
            {
                if(isOpen) 
                    Close(); 
            }
            else
                Open(d);
        }

        
    }

    /// <summary>
    /// Spawns the coin effect at v under main_canvas, writes the formatted amount into the Text on
    /// the first child of child 3, and destroys the effect after 1 second. It reads me, so a Dialog
    /// instance must already exist.
    /// </summary>
    public static void MakeCoins(Vector2 v,
                                long amount)
    {
        var obj = GameObject.Instantiate(
            Resources.Load<GameObject>("Prefabs/MakeCoins"),
            v,
            Quaternion.identity,
            me.main_canvas);
                     
            
        obj.transform.GetChild(3).GetChild(0)
           .GetComponent<Text>().text = ItemPrice.Cash(amount);
        
        Destroy(obj, 1);
    }


    public static void Open(string dialog_name)
    {
        if(me != null)
            me.open(dialog_name);
        else
        {
            if(pending_tasks == null)
                pending_tasks = new Queue<string>();

            pending_tasks.Enqueue(dialog_name);
        }
    }

    void Init()
    {
        init = true;
        isOpen = false;
        block_popup = false;
        dialogs = new Stack<GameObject>();
        tasks = new Queue<string>();
        wait = false;
    }

    void open(string dialog_name)
    {
        if(!init)
        {
            Init();
        }

        if(!wait)
        {
            wait = true;
            // wait clears after 0.5 s. Opens requested before then go to tasks and run one per
            // frame in Update.
            Invoke(nameof(noWait), 0.5f);
            Transform trans = this.transform;

            var dialog = Resources.Load<GameObject>("Dialogs/" + dialog_name);
            
            // A dialog whose PopUp is marked high-order is parented to the separate canvas rather
            // than to this object.
            if(dialog.GetComponent<PopUp>().is_high_order)
            {
                trans = high_order_canvas;
            }

            var o = Instantiate(dialog, trans);
            o.GetComponent<Animator>().SetTrigger("Open");

            // Only the "Pause" dialog silences audio. Awake turns it back on when a scene loads.
            if(dialog_name == "Pause")
            {
                AudioListener.pause = true;
            }

            if(dialogs == null)
                dialogs = new Stack<GameObject>();
            
            dialogs.Push(o);
            

            isOpen = true;
        }
        else
        {
            tasks.Enqueue(dialog_name);
        }
    }

    void noWait()
    {
        wait = false;
    }

    public static void Close()
    {
        if(me != null)
            me.close();
        else
        {
            if(pending_tasks == null)
                pending_tasks = new Queue<string>();

            pending_tasks.Enqueue(string.Empty);
        }

        
    }

    public void close()
    {
        if(!init)
        {
            Init();
        }

        if(!wait)
        {
            // The stack must hold a dialog here, because Stack.Pop throws when it is empty.
            var win = dialogs.Pop();
            win.GetComponent<PopUp>().Close();

            if(block_popup)
            {
                dialogs.Push(win);
                block_popup = false;
                return;
            }

            wait = true;
            // Closing locks for half as long as opening, so a queued open or close runs 0.25 s
            // later.
            Invoke(nameof(noWait), 0.25f);
            if(dialogs.Count == 0)
                isOpen = false;
        }
        else
        {
            tasks.Enqueue(string.Empty);
        }
    }
}
