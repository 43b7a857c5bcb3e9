// Stand-in for Unity's UI types (UnityEngine.UI, UnityEngine.Events): the values the scripts set
// and read, and buttons whose listeners run when the example clicks them. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) { call(); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override void Cloned(Dictionary<Object, Object> map)
        {
            base.Cloned(map);
            ButtonClickedEvent copy = new ButtonClickedEvent();
            copy.calls.AddRange(onClick.calls);
            onClick = copy;
        }
    }
}
