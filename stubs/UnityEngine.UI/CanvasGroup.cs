// Stand-in for UnityEngine.CanvasGroup: alpha and input switches for a UI subtree.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float a = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        public float alpha
        {
            get { return a; }
            set { a = Mathf.Clamp01(value); }
        }
    }
}
