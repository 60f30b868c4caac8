// A stand-in for the game engine's UI (UnityEngine.UI): it draws nothing, and setting a value from
// code fires nothing.
namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color { get; set; } = Color.white;

        /// <summary>Nothing is drawn, so the CanvasRenderer takes the target alpha at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            GetComponent<CanvasRenderer>().SetAlpha(alpha);
        }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }
}
