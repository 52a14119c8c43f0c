/*
 * Shows one alert text at a time. Each DisplayAlert replaces the message and restarts the timer,
 * and Update hides the text once Time.time reaches hideTime.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupAlertManager : MonoBehaviour
{
    public static PopupAlertManager Instance;
    public TMP_Text alertText;
    /// <summary>
    /// Starts at 0, so the text is hidden on the first frame.
    /// </summary>
    float hideTime;
    void Awake()
    {
        Instance = this;
    }
    /// <param name="message">The text to display</param>
    /// <param name="timeout">How long it stays before auto-closing</param>
    public void DisplayAlert(string message, float timeout = 2.0f)
    {
        alertText.text = message;
        alertText.gameObject.SetActive(true);
        hideTime = Time.time + timeout;
    }
    void Update()
    {
        if (Time.time >= hideTime)
            alertText.gameObject.SetActive(false);
    }
}
