/*
 * Shows or hides the history panel by fading its CanvasGroup to 1 or 0 over half a second, and
 * sets the panel's text.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class DialogueHistoryManager : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public TMP_Text historyText;
    public void FadeIn()
    {
        canvasGroup.DOFade(1, 0.5f);
    }
    public void FadeOut()
    {
        canvasGroup.DOFade(0, 0.5f);
    }
    public void SetText(string text)
    {
        historyText.text = text;
    }
}
