/*
 * One place other scripts reach through the static instance to drive the overlays set in the
 * inspector: the dialogue history panel, the loading screen and the popup alert. Every method
 * hands its call straight to one of them.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class OverlaySystem : MonoBehaviour
{
    [SerializeField]
    LoadingOverlayManager loadingOverlay;
    [SerializeField]
    DialogueHistoryManager historyOverlay;
    [SerializeField]
    PopupAlertManager popupAlert;
    /// <summary>
    /// Assigned in Awake, so callers need this object awake before they use it.
    /// </summary>
    public static OverlaySystem instance;
    void Awake()
    {
        instance = this;
    }
    public void DialogueHistoryFadeIn()
    {
        historyOverlay.FadeIn();
    }
    public void DialogueHistoryFadeOut()
    {
        historyOverlay.FadeOut();
    }
    public void SetDialogueHistoryText(string text)
    {
        historyOverlay.SetText(text);
    }
    public void UpdateLoadingInfo(LoadingOverlay_Info info)
    {
        loadingOverlay.UpdateLoadingInfo(info);
    }
    public void ShowLoadingOverlay()
    {
        loadingOverlay.ShowLoadingScreen();
    }
    public void HideLoadingOverlay()
    {
        loadingOverlay.HideLoadingScreen();
    }
    public void DisplayAlert(string text, float timeout)
    {
        popupAlert.DisplayAlert(text, timeout);
    }
}
