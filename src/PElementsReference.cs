/*
 * Holds a text component and a font switch for other components to reach.
 */
using TMPro;
using UnityEngine;

public class PElementsReference : MonoBehaviour
{
    public TMP_Text TMPText;
    public TMPFontSwitch SegoeUIFont;
}
