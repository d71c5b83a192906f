// Stand-in for Unity's UI package (UnityEngine.UI): the widgets keep their values, nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public bool raycastTarget = true;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Max(0, Math.Min(1, value)); }
        }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Unlike Unity, changing minValue or maxValue here leaves the current value unclamped.
        /// </summary>
        public float minValue;
        public float maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }
}
