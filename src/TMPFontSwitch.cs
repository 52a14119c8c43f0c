/*
 * Flips a text between FontA and FontB; a font that is neither of them becomes FontA.
 */
using TMPro;

[System.Serializable]
public class TMPFontSwitch
{
    public TMP_Text Text;
    public TMP_FontAsset FontA;
    public TMP_FontAsset FontB;
    public void Switch()
    {
        Text.font = Text.font == FontA ? FontB : FontA;
    }
}
