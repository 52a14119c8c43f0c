/*
 * Holds a message box's text, buttons and fade. OK and Cancel clicks report a MessageBoxResult
 * through OnResultCallback, which MessageBox.OpenMessageBoxBool sets before it waits.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxSpriteController : MonoBehaviour
{
    /// <summary>
    /// A single delegate: assigning replaces the previous one, and a click with none set does
    /// nothing.
    /// </summary>
    public Action<MessageBoxResult> OnResultCallback;
    public CanvasGroup canvasGroup;
    public TMP_Text messageText;
    public Button okButton;
    public Button cancelButton;
    void Awake()
    {
        okButton.onClick.AddListener(() => OnResultCallback?.Invoke(MessageBoxResult.OK));
        cancelButton.onClick.AddListener(() => OnResultCallback?.Invoke(MessageBoxResult.Cancel));
    }
    public void FadeIn()
    {
        canvasGroup.DOFade(1, 0.3f);
    }
    public void FadeOut()
    {
        canvasGroup.DOFade(0, 0.3f);
    }
    public void SetMessage(string message, bool CancelVisible)
    {
        messageText.text = message;
        cancelButton.gameObject.SetActive(CancelVisible);
    }
}
