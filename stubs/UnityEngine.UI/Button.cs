// Stand-in for UnityEngine.UI.Button: a click runs onClick while the button and its parent canvas groups allow it.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable)
                return;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && (!group.interactable || !group.blocksRaycasts))
                    return;
            }
            onClick.Invoke();
        }
    }
}
