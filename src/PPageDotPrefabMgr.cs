/*
 * Holds one flag, IsBigDot, that marks a page dot as large; it defaults to false.
 */
using TMPro;
using UnityEngine;

public class PPageDotPrefabMgr : MonoBehaviour
{
    public bool IsBigDot { get; set; } = false;
}
