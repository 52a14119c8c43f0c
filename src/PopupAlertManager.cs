using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupAlertManager : MonoBehaviour
{
    /// <param name="message">The text to display</param>
    /// <param name="timeout">How long it stays before auto-closing</param>
    public void DisplayAlert(string message, float timeout = 2.0f)
    {
    }
}
