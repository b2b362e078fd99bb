// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): texts, images, buttons and
// sliders that hold their state; the start program presses and moves them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) { calls.Add(call); }
        public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new List<Action<T>>();
        public void AddListener(Action<T> call) { calls.Add(call); }
        public void Invoke(T value) { foreach (Action<T> call in calls.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field: setting it neither clamps to a range nor invokes onValueChanged, as
        /// Unity's setter does.
        /// </summary>
        public float value;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }
}
