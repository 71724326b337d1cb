// Stand-in for UnityEngine.UI.ScrollRect: horizontal scrolling of its content by drags, with inertia.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        // Share of the velocity kept after one second of free scrolling.
        const float decelerationRate = 0.135f;
        bool dragging;

        // How far the content can move: its width beyond the viewport's.
        float Range()
        {
            RectTransform view = viewport != null ? viewport : transform as RectTransform;
            return Mathf.Max(0f, content.rect.width - view.rect.width);
        }

        public Vector2 normalizedPosition
        {
            get
            {
                float range = Range();
                return new Vector2(range > 0f ? -content.anchoredPosition.x / range : 0f, 0f);
            }
            set { MoveTo(-value.x * Range()); }
        }

        void MoveTo(float x)
        {
            Vector2 pos = content.anchoredPosition;
            if (pos.x == x)
                return;
            pos.x = x;
            content.anchoredPosition = pos;
            onValueChanged.Invoke(normalizedPosition);
        }

        // Moves within the scroll range; returns false when the move hit an end.
        bool ScrollBy(float dx)
        {
            float x = content.anchoredPosition.x + dx;
            float clamped = Mathf.Clamp(x, -Range(), 0f);
            MoveTo(clamped);
            return clamped == x;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = true;
            velocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!horizontal)
                return;
            ScrollBy(eventData.delta.x);
            // The release speed follows the drag's speed, smoothed over a few frames.
            float dt = Time.unscaledDeltaTime;
            if (dt > 0f)
                velocity.x += (eventData.delta.x / dt - velocity.x) * Mathf.Clamp01(dt * 10f);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
        }

        void LateUpdate()
        {
            if (dragging || velocity == Vector2.zero)
                return;
            float dt = Time.unscaledDeltaTime;
            velocity *= Mathf.Pow(decelerationRate, dt);
            if (Mathf.Abs(velocity.x) < 1f)
                velocity = Vector2.zero;
            if (horizontal && !ScrollBy(velocity.x * dt))
                velocity = Vector2.zero;
        }
    }
}
