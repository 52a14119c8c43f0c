using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxSpriteController : MonoBehaviour
{
    /// <summary>
    /// Callers subscribe here to receive the chosen MessageBoxResult.
    /// </summary>
    public Action<MessageBoxResult> OnResultCallback;
    public void FadeIn()
    {
    }
    public void FadeOut()
    {
    }
    public void SetMessage(string message, bool CancelVisible)
    {
    }
}
