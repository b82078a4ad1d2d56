// Stand-in for TextMesh Pro (TMPro): texts keep their text, size, alignment and colour. Not Unity's code.
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft, Top, TopRight, Left, Center, Right, Bottom, BottomLeft, BottomRight, BottomJustified, BottomFlush,
        MidlineLeft, MidlineRight, CenterGeoAligned
    }

    public abstract class TMP_Text : Graphic
    {
        public string text { get; set; } = "";
        public float fontSize = 36f;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
