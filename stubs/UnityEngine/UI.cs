// Stand-in for the Unity engine's UI (UnityEngine.UI): Text, Image and Dropdown keep what is shown;
// nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class Dropdown : MonoBehaviour
    {
        public int value { get; set; }
        public List<OptionData> options { get; set; } = new List<OptionData>();

        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }
    }
}
