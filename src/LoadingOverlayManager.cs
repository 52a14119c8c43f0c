using DG.Tweening;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class LoadingOverlayManager : MonoBehaviour
{
    public void UpdateLoadingInfo(LoadingOverlay_Info LI)
    {
        LI.UpdateLoadingInfo(this);
    }
    public void ShowLoadingScreen()
    {
        this.gameObject.SetActive(true);
        // Slides to world x = 0 at the current y over 0.8 s.
        this.transform.DOMove(new Vector2(0, this.transform.position.y), 0.8f);
    }
    public void HideLoadingScreen()
    {
        // Moves up 2000 world units from the current y and deactivates on completion.
        // ShowLoadingScreen later resets only x.
        this.transform.DOMove(new Vector2(0, this.transform.position.y + 2000), 0.8f).
            OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                Debug.Log("Fade In - " + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            });
    }
}
