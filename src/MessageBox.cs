using System.Threading;
using System.Threading.Tasks;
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
        tmpro.text = text;
        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    public void DisplayMessage(string message, string okButton, string cancelButton)
    {
        okbtntmpro.text = okButton;
        cancelbtntmpro.text = cancelButton;
        Show(message);
    }
    /// <summary>
    /// Shows the message and waits for the box's buttons: true for OK, false for Cancel. ct
    /// cancels the wait. The box is hidden either way.
    /// </summary>
    public async Task<bool> OpenMessageBoxBool(string message, string okButton, string cancelButton, CancellationToken ct = default)
    {
        DisplayMessage(message, okButton, cancelButton);
        var answer = new TaskCompletionSource<bool>();
        GetComponent<MessageBoxSpriteController>().OnResultCallback = result => answer.TrySetResult(result == MessageBoxResult.OK);
        using (ct.Register(() => answer.TrySetCanceled(ct)))
        {
            try
            {
                return await answer.Task;
            }
            finally
            {
                Hide();
            }
        }
    }
}
