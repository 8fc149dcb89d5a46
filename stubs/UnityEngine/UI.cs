// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): texts, images, the slider and
// buttons; a changed text, texture or slider value is printed as the phone would show it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (Action call in listeners) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;
        public Color color;

        public string text
        {
            get => shown;
            set
            {
                if (shown != value) Host.Show("text " + name + ": " + value);
                shown = value;
            }
        }
    }

    public class RawImage : Component
    {
        Texture shown;

        public Texture texture
        {
            get => shown;
            set
            {
                if (shown?.name != value?.name) Host.Show("image " + name + ": " + value?.name);
                shown = value;
            }
        }
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Slider : Component
    {
        float shown;
        /// <summary>
        /// Changing minValue or maxValue here leaves the current value unclamped, while Unity's
        /// Slider clamps it again at once.
        /// </summary>
        public float minValue;
        public float maxValue = 1;

        public float value
        {
            get => shown;
            set
            {
                float clamped = Math.Max(minValue, Math.Min(maxValue, value));
                if (shown != clamped) Host.Show("slider " + name + ": " + Vector3.Fmt(clamped, "0.00"));
                shown = clamped;
            }
        }
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : Component
    {
        public ColorBlock colors;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
