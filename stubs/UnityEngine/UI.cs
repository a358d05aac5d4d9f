// Stand-in for the Unity engine's UI components (UnityEngine.UI): Text, Image, Button and InputField
// keep their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }
}
