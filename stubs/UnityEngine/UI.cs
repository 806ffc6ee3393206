// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): plain holders of what the screens show.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    [System.Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
    }
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public class Text : Graphic { public string text = ""; }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        /// <summary>
        /// Does nothing here; Unity resizes the image to its sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }
    /// <summary>
    /// onClick fires only when code invokes it; nothing turns pointer clicks into calls as Unity
    /// does.
    /// </summary>
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
    public class Toggle : Behaviour
    {
        bool _isOn = true;
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }
    public class LayoutElement : Behaviour { public float minWidth, minHeight, preferredWidth, preferredHeight; }
}
