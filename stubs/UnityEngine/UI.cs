// Part of the stand-in for the Unity engine: the UI components (UnityEngine.UI); they keep their values, nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Sizes the RectTransform to the graphic's own size.</summary>
        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        /// <summary>Never null: null is kept as "".</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>From 0 to 1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>Sets sizeDelta to the sprite's size in pixels.</summary>
        public override void SetNativeSize()
        {
            if (m_Sprite != null && rectTransform != null)
            {
                rectTransform.sizeDelta = m_Sprite.rect.size;
            }
        }
    }

    /// <summary>A value kept between minValue and maxValue; onValueChanged fires when it changes.</summary>
    public class Slider : Behaviour
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                this.value = m_Value;
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                this.value = m_Value;
            }
        }

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }

    /// <summary>A click (OnPointerClick) calls onClick while the button is interactable and active.</summary>
    public class Button : Behaviour, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private bool m_Interactable = true;
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && m_Interactable)
            {
                m_OnClick.Invoke();
            }
        }
    }

    /// <summary>Dragging moves the content by the pointer's movement on the allowed axes (no inertia or elasticity).</summary>
    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private RectTransform m_Content;
        private bool m_Horizontal = true;
        private bool m_Vertical = true;
        private bool m_Dragging;
        private Vector2 m_PointerStart;
        private Vector3 m_ContentStart;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || m_Content == null)
            {
                return;
            }
            m_Dragging = true;
            m_PointerStart = eventData.position;
            m_ContentStart = m_Content.localPosition;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !isActiveAndEnabled || m_Content == null)
            {
                return;
            }
            Vector2 moved = eventData.position - m_PointerStart;
            m_Content.localPosition = new Vector3(
                m_ContentStart.x + (m_Horizontal ? moved.x : 0f),
                m_ContentStart.y + (m_Vertical ? moved.y : 0f),
                m_ContentStart.z);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }
    }
}
