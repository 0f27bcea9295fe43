// Stand-in for the engine's UI components (UnityEngine.UI Text, Image, Slider, Button and
// UnityEngine.Events): they hold what a screen would show; Button.onClick calls its listeners.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Font font;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>The value always lies within minValue..maxValue.</summary>
    public class Slider : Behaviour
    {
        private float minimum;
        private float maximum = 1;
        private float current;

        public float minValue
        {
            get { return minimum; }
            set { minimum = value; this.value = current; }
        }

        public float maxValue
        {
            get { return maximum; }
            set { maximum = value; this.value = current; }
        }

        public float value
        {
            get { return current; }
            // Clamps as Unity's Slider does, but raises no value-changed event, which Unity's
            // setter does.
            set { current = Mathf.Clamp(value, minimum, maximum); }
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
