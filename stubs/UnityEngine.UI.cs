// Stand-in for the Unity engine's UI components (UnityEngine.UI): what they show is kept, nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
