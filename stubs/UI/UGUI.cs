// Stand-in for Unity's uGUI (UnityEngine.UI: Graphic, Image, Text, Button, Toggle, Slider) and
// UnityEngine.CanvasGroup: values are kept, and value changes fire the events as in Unity.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        string content = "";
        public virtual string text { get => content; set => content = value ?? ""; }
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>Instantiate copies the persistent listeners, not the runtime ones, as in Unity.</summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();
        /// <summary>Setting a different value fires onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(on); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float min, max = 1f, current;
        bool whole;
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        public float minValue { get => min; set { min = value; Set(current); } }
        public float maxValue { get => max; set { max = value; Set(current); } }
        public bool wholeNumbers { get => whole; set { whole = value; Set(current); } }
        /// <summary>Clamped to minValue..maxValue (rounded with wholeNumbers); a change fires onValueChanged.</summary>
        public virtual float value { get => current; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (whole) v = Mathf.Round(v);
            if (current == v) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }
}
