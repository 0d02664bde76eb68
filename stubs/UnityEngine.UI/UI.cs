// Stand-in for Unity's UI package (UnityEngine.UI): the widgets hold their values (text, sprite,
// colour, interactable, scroll state); the host reads them to show what is on screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Scrollbar : Selectable
    {
        public float size = 1f;
        public float value;
    }

    public class Toggle : Selectable
    {
        public ToggleEvent onValueChanged = new ToggleEvent();

        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> call) { listeners.Add(call); }
        }

        internal override void OnCloned() { onValueChanged = new ToggleEvent(); }
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
        public Scrollbar verticalScrollbar;
    }
}
