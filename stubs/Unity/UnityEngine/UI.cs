// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: UI components as plain state
// holders (a Toggle raises onValueChanged when isOn changes; a Button or Toggle takes a click as Unity's do),
// UnityEvent listeners, and EventTrigger entries that Host.Tap fires.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Gives the UI, event and event-system types as plain state holders. A UnityEvent keeps its
    /// listener delegates and invokes a copy of the list, so listeners added or removed during
    /// Invoke take effect on the next call. A Toggle keeps its group's one-on rule inside isOn, and
    /// EventTrigger.Fire runs each matching entry through Host.Call.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() => listeners.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public GameObject pointerPress;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll }

    public class EventTrigger : Behaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Fire(EventTriggerType type, BaseEventData data)
        {
            foreach (var e in triggers.ToArray())
                if (e.eventID == type) Host.Call(() => { e.callback.Invoke(data); return null; }, "EventTrigger " + type);
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Does nothing here, unlike Unity, where it resizes the graphic to its sprite's or
        /// texture's pixel size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic { get; set; } // a property, as in Unity: a blank Button gets no "targetGraphic" child
        public Image image
        {
            get { return targetGraphic as Image ?? GetComponent<Image>(); }
            set { targetGraphic = value; }
        }
        public bool IsInteractable() => interactable && enabled;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable() && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t && t.isOn);
        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in toggles.ToArray())
                if (t != on && t && t.isOn) t.isOn = false;
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup groupValue;
        bool on;

        public ToggleGroup group
        {
            get { return groupValue; }
            set
            {
                groupValue?.toggles.Remove(this);
                groupValue = value;
                value?.toggles.Add(this);
                if (on && value != null) value.NotifyToggleOn(this);
            }
        }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                if (!value && groupValue != null && !groupValue.allowSwitchOff && !groupValue.toggles.Any(t => t != this && t && t.on)) return;
                on = value;
                if (on) groupValue?.NotifyToggleOn(this);
                onValueChanged.Invoke(on);
            }
        }


        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable() && gameObject.activeInHierarchy) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float v;
        public float value
        {
            get { return v; }
            set
            {
                float n = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string value = "";
        public string text
        {
            get { return value; }
            set
            {
                string n = value ?? "";
                if (n == this.value) return;
                this.value = n;
                onValueChanged.Invoke(n);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }

    /// <summary>
    /// Mask and the effect components do nothing here, unlike Unity, which clips children to the
    /// mask and draws outlines and shadows.
    /// </summary>
    public class Mask : Behaviour { }
    public class Outline : Behaviour { }
    public class Shadow : Behaviour { }
    public class LayoutElement : Behaviour { }
    public class ContentSizeFitter : Behaviour { }
    /// <summary>
    /// The layout groups only hold fields here; unlike Unity's, they never position or size their
    /// children.
    /// </summary>
    public class LayoutGroup : Behaviour { }
    public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize; public Vector2 spacing; }
    public class HorizontalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : LayoutGroup { }
    public class GraphicRaycaster : Behaviour { }

    public class CanvasScaler : Behaviour { }
}
