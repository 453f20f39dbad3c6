/*
 * Shows the latest messages in a Text component through a static entry point, keeping the newest
 * five lines and dropping the oldest first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Log : MonoBehaviour
{

    List<string> logs;

    Text txt;

    static Log me;

    void Awake()
    {
        me = this;
        txt = GetComponent<Text> ();
        logs = new List<string> ();
    }

    public static void Show (string s)
    {
        if(me == null)
        {
            return;
        }

        // With five entries already stored, removing one before adding keeps the total at five.
        if (me.logs.Count > 4)
        {
            me.logs.RemoveAt(0);
        }

        me.logs.Add (s);
        me.txt.text = string.Empty;

        bool f = true;
        foreach(string logsText in me.logs)
        {
            if (f)
            {
                f = false;
                me.txt.text = logsText;
                continue;
            }

            me.txt.text += ("\n" + logsText);
        }
    }
}
