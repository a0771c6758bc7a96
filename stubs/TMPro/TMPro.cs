// Stand-in for TextMeshPro's text and input box: the text only, nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }
}
