// Stand-in for the Unity engine: UnityEngine.UI (Graphic, Text, Image, Selectable, Button, Toggle, CanvasScaler,
// GraphicRaycaster) and UnityEngine.EventSystems (UIBehaviour, BaseRaycaster). State only; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;

        /// <summary>
        /// The stand-in's sprites are blank 1x1 placeholders.
        /// </summary>
        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(1, 1);
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool isOnField = true;

        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a new value raises onValueChanged, as a click or a script does in Unity.
        public bool isOn
        {
            get { return isOnField; }
            set
            {
                if (isOnField != value)
                {
                    isOnField = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
