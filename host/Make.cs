using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The few generic helpers that the scenes and prefabs are built with, as a Unity editor would
/// hold them: an object with components, a text, an image, a button with its listener.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields, as the inspector would.</summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static Text Text(string name, Transform parent, string text = "", string tag = null)
    {
        return Add<Text>(Obj(name, parent, true, tag), t => t.text = text);
    }

    public static Image Image(string name, Transform parent, bool active = true)
    {
        return Add<Image>(Obj(name, parent, active));
    }

    public static Button Button(string name, Transform parent, UnityAction click = null, bool active = true)
    {
        var go = Obj(name, parent, active);
        Add<Image>(go);
        var b = Add<Button>(go);
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    public static Animator Animator(GameObject go, string controller = null)
    {
        var a = Add<Animator>(go);
        if (controller != null) a.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(controller);
        return a;
    }

    public static Sprite Sprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}

/// <summary>
/// What Unity's EventTrigger does in the editor: a drag on this object calls on_drag each frame.
/// </summary>
public class DragRelay : MonoBehaviour, IDragHandler
{
    public UnityAction on_drag;

    public void OnDrag(PointerEventData eventData)
    {
        on_drag();
    }
}

/// <summary>
/// What a Unity clip that turns an object on or off does: the clip's events show or hide target.
/// </summary>
public class ClipShows : MonoBehaviour
{
    public GameObject target;

    public void Appear()
    {
        target.SetActive(true);
    }

    public void Disappear()
    {
        target.SetActive(false);
    }
}
