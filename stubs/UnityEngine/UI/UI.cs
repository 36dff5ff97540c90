// Stand-ins for the Unity engine's UnityEngine.UI: the widgets keep their values and raise their events
// when their values change; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public DropdownEvent onValueChanged = new DropdownEvent();

        int _value;

        public int value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                    return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800f, 600f);

        /// <summary>How much the canvas is scaled to fit the screen from its reference resolution.</summary>
        public float scaleFactor
        {
            get { return Screen.height / referenceResolution.y; }
        }
    }
}
