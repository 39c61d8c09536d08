// Stand-in for Unity's UI package (UnityEngine.UI): the widgets only hold what the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        private float fill = 1;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        private float sliderValue;

        public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp01(value); } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
