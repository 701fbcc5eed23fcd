// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvents: buttons, toggles in groups, sliders, text and
// images, raising their events as Unity does; and the EventSystems type that the game names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        /// <summary>
        /// Only Simple exists here, while Unity's Image.Type also has Sliced, Tiled and Filled.
        /// </summary>
        public enum Type { Simple }
        public Type type;
        public Sprite sprite;
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which resizes the image's RectTransform to the
        /// sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        ToggleGroup _group;

        public ToggleGroup group
        {
            get { return _group; }
            set { _group?.toggles.Remove(this); _group = value; _group?.toggles.Add(this); }
        }

        /// <summary>Turning a toggle on turns the others of its group off; a change raises onValueChanged.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                if (!value && _group != null && !_group.allowSwitchOff) return;
                _isOn = value;
                if (value && _group != null)
                    foreach (Toggle t in _group.toggles.Where(t => t != this && t.isOn).ToArray()) t.SwitchOff();
                onValueChanged.Invoke(value);
            }
        }

        void SwitchOff() { _isOn = false; onValueChanged.Invoke(false); }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff;

        public void SetAllTogglesOff()
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in toggles.ToArray()) t.isOn = false;
            allowSwitchOff = old;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        float _value;

        public float value
        {
            get { return _value; }
            set
            {
                float v = Math.Min(Math.Max(value, minValue), maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Has no members and a parameterless constructor here, unlike Unity's, which is built from an
    /// EventSystem and carries pointer state.
    /// </summary>
    public class PointerEventData { }
}
