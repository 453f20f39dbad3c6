// Stand-in for Unity's UI, events and event-system types (not Unity), with the members the game
// calls; the host raises the pointer and drag handlers for its tap and drag commands.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Only AddListener and Invoke exist here; Unity's UnityEvent also has RemoveListener and
    /// RemoveAllListeners, which this stub lacks.
    /// </summary>
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Carries only a position here, while Unity's PointerEventData also has button, delta, press
    /// position and drag target fields, none of which exist in this stub.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public Transition transition = Transition.ColorTint;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float current = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept in 0..1; a change raises onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                value = Mathf.Clamp(value, 0, 1);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        string current = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get { return current; }
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named by the game's usings only; Application.LoadLevel loads the scenes.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Named by the game's usings only.</summary>
    public interface ISocialPlatform
    {
    }
}
