// Stand-in for the Unity engine, written for this project: UnityEngine.UI (Text, Image, Button,
// ScrollRect) and UnityEngine.Events (UnityAction, UnityEvent), as the game's scripts call them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) l();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
        // Listeners added at run time belong to the original, not to a copy.
        internal override void OnCopied() => onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public bool horizontal { get; set; } = true;
    }
}
