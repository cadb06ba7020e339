// Part of the stand-in for the Unity engine: the UI components (UnityEngine.UI); they keep their values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        private string m_Text = "";

        /// <summary>
        /// Never null: null is kept as "".
        /// </summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// A value kept between 0 and 1 (Unity's default minValue and maxValue).
    /// </summary>
    public class Slider : Behaviour
    {
        private float m_Value;

        public virtual float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// A drag moves the content along x as far as the pointer moves (no inertia or elasticity: the game snaps the pages itself);
    /// one with no content (the map's scrolll) moves nothing.
    /// </summary>
    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;

        private float pointerStartX;
        private Vector3 contentStart;

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            pointerStartX = eventData.position.x;
            if (content != null)
            {
                contentStart = content.localPosition;
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content != null)
            {
                content.localPosition = contentStart + new Vector3(eventData.position.x - pointerStartX, 0f, 0f);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
