// Stand-in for the phone's Java side (Unity's AndroidJavaClass and AndroidJavaObject; not Unity):
// an object keeps what is set on it (action, type, extras), and startActivity prints that intent
// on one line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected string class_name;
        string action, type;
        List<string> extras = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            class_name = className;
            extras.AddRange(args.Select(a => a.ToString()));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction": action = (string)args[0]; break;
                case "setType": type = (string)args[0]; break;
                case "putExtra": extras.Add(args[0] + "=" + args[1]); break;
                case "startActivity": Engine.Out.WriteLine("startActivity " + args[0]); break;
            }
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (action != null) parts.Add("action=" + action);
            if (type != null) parts.Add("type=" + type);
            parts.AddRange(extras);
            return class_name + "{" + string.Join(", ", parts) + "}";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>A constant reads as its own name; any other static is an object of that name.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return (T)(object)new AndroidJavaObject(class_name + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(class_name + "." + methodName, args);
        }
    }
}
