using TMPro;
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    public GameObject RootGameObject;
    public TMP_Text tmpro;
    public TMP_Text okbtntmpro;
    public TMP_Text cancelbtntmpro;
    /// <summary>
    /// Shows and hides by toggling this object's active state, not RootGameObject.
    /// </summary>
    public void Show(string text)
    {
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    public void DisplayMessage(string message, string okButton, string cancelButton)
    {

    }
}
