// Stand-in for TextMeshPro (TMPro): text components and font assets, no rendering.
using UnityEngine;

namespace TMPro;

public class TMP_FontAsset : ScriptableObject { }
public class TextMeshProUGUI : TMP_Text { }

public class TMP_Text : Component
{
    public string text = "";
    public TMP_FontAsset font;
    public Color color = new(1, 1, 1);
}

public static class TMP_Settings
{
    public static TMP_FontAsset defaultFontAsset { get; set; }
}
