// Stand-in for Unity's UI, not Unity itself: what the game's scripts read and set on its widgets.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get { return current; }
            set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
