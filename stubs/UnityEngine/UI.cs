// Stand-in for the Unity engine's UI: texts, images, buttons, sliders and input fields, their
// events, and the pointer events the host raises for clicks and hovering.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }

        internal UnityEvent Copy() => new UnityEvent { listeners = new List<UnityAction>(listeners) };
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class Image : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>
        /// A click; a button that is not interactable ignores it.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // Any click counts here, while Unity's Button acts only on the left button.
            if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// These are plain fields here, so nothing clamps value and maxValue starts at 0. Unity's
        /// Slider clamps value and defaults maxValue to 1.
        /// </summary>
        public float minValue, maxValue, value;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
