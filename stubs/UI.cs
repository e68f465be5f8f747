// Stand-in for the Unity engine's UI and event system, not Unity itself: only the members that
// this project calls. The event system finds the UI object under the mouse from the screen
// rectangles that the scene placed, and clicks a button as its input module would.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value, minValue, maxValue = 1;
    }

    public class Image : Component
    {
        public Color color;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        GameObject pressed;

        void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject() => Under() != null;

        GameObject Under() => System.Array.Find(Object.FindObjectsOfType<RectTransform>(), r => r.rect.Contains(Input.mousePosition))?.gameObject;

        // A release over the button that the press landed on clicks it.
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Under();
            }
            else if (Input.GetMouseButtonUp(0) && pressed != null && pressed == Under())
            {
                pressed.GetComponent<UI.Button>()?.onClick.Invoke();
            }
        }
    }
}
