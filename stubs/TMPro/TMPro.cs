// Stand-in for TextMesh Pro: text components that hold their text and colour; nothing is drawn.

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
    }
    public class TextMeshProUGUI : TMP_Text { }
}
