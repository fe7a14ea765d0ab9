// Stand-in for TextMeshPro, not the real thing: the text is kept, nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour { public string text; }
}
