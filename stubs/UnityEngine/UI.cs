// Stand-in for the Unity engine: UnityEngine.UI, TextMesh Pro, UnityEvent and the pointer event
// interfaces, written from the calls in src/ and example/. Nothing is drawn; the host prints them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;

        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;

        public void SetNativeSize()
        {
            if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// The value is stored unclamped here; Unity's Slider clamps it between its minimum and
        /// maxValue.
        /// </summary>
        public float value { get; set; }
        public float maxValue { get; set; } = 1;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// Nothing in this stub raises onClick; Unity's Button invokes it on a pointer click.
        /// </summary>
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
        public UnityEngine.RectTransform rectTransform => (UnityEngine.RectTransform)transform;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
