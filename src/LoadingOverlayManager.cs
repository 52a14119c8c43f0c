using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

public class LoadingOverlayManager : MonoBehaviour
{
    public TMP_Text LoadingTextTmpro;
    public TMP_Text LoadingDescriptionTmpro;
    public TMP_Text LoadingDialogueTmpro;
    public TMP_Text LoadingDialogueNameTmpro;
    public Image ProgressImage;
    public void UpdateLoadingInfo(LoadingOverlay_Info info)
    {
        info.UpdateLoadingInfo(this);
    }
    public void ShowLoadingScreen()
    {
        this.gameObject.SetActive(true);
        // Slides to world x = 0 at the current y over 0.8 s.
        this.transform.DOMove(new Vector2(0, this.transform.position.y), 0.8f);
    }
    public void HideLoadingScreen()
    {
        // Moves up 2000 world units from the current y, deactivates on completion and goes back
        // to that y, so ShowLoadingScreen, which resets only x, brings it back on screen.
        float y = this.transform.position.y;
        this.transform.DOMove(new Vector2(0, y + 2000), 0.8f).
            OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                this.transform.position = new Vector2(0, y);
                Debug.Log("Fade In - " + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            });
    }
}
