// Stand-in for Unity's UI: Text, Image, Button (onClick), Outline, CanvasGroup and Font, which keep
// their values for the screen print; UnityEvent; ScrollRect's horizontal drag; and the EventSystem's
// selected object, which the host sets before it clicks a button. Nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font(string name) => this.name = name;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        // Each listener runs; an exception is printed and the next listener still runs.
        public void Invoke()
        {
            foreach (UnityAction listener in _listeners.ToArray())
            {
                Host.Guard(() => listener());
            }
        }

        // Instantiate's copy: the clone has its own list, starting with the original's listeners.
        internal UnityEvent Clone()
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy._listeners = new List<UnityAction>(_listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        internal override bool NeedsRectTransform => true;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        internal override bool NeedsRectTransform => true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    // Unity's scroll view, as far as a horizontal drag goes: the first touch, moving, moves the content
    // along x by as much. No inertia, elasticity or bounds.
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        private Vector2 _lastTouch;

        internal override bool NeedsRectTransform => true;

        // Run by the host each frame before Update, as the EventSystem sends drags.
        internal void Drag()
        {
            if (Input.touchCount == 0)
            {
                return;
            }
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved)
            {
                content.localPosition += new Vector3(touch.position.x - _lastTouch.x, 0f, 0f);
            }
            _lastTouch = touch.position;
        }
    }

    // Unity's text outline effect; only its enabled state matters here.
    public class Outline : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current;

        // Always there, even when no scene object has an EventSystem.
        public static EventSystem current
        {
            get { return _current ??= new EventSystem(); }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }

    // Declared by the scripts' fields; no pointer events happen here.
    public class EventTrigger : MonoBehaviour
    {
    }
}
