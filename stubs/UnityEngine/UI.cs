// Stand-in for the game engine's UI and events: texts, images, buttons, sliders and toggles keep
// their state; a button's onClick runs when the host taps it.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public void SetValueWithoutNotify(float input) { value = input; }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        public void SetIsOnWithoutNotify(bool value) { isOn = value; }
    }
}
