// Stand-in for Unity's UI, event system and events (UnityEngine is not available here): only what
// the game's scripts and the host example call. Nothing is drawn; the host delivers pointer events.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Nothing here adds a listener, so Invoke reaches none.
    /// </summary>
    public class UnityEvent<T0>
    {
        public void Invoke(T0 arg0) { }
    }
}
