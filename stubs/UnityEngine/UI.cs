// Stand-in for Unity's UI, not Unity's code: plain UI types with the members the game's scripts call.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        Action<T0> calls;
        public void AddListener(Action<T0> call) => calls += call;
        public void Invoke(T0 argument) => calls?.Invoke(argument);
    }
}

// The game's scripts only import this namespace; an assembly carries a namespace only with a type in it.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Button : Behaviour { }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    /// <summary>Shows its text in textComponent; the host fires the events as a player types and ends editing.</summary>
    public class InputField : Behaviour
    {
        string value = "";
        public Text textComponent;
        public Events.UnityEvent<string> onValueChanged = new Events.UnityEvent<string>();
        public Events.UnityEvent<string> onEndEdit = new Events.UnityEvent<string>();

        public string text
        {
            get => value;
            set { this.value = value; if (textComponent) textComponent.text = value; }
        }
    }
}
