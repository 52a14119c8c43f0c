/// <summary>
/// Holds the loading overlay's texts and a progress fraction; UpdateLoadingInfo copies each text
/// into the manager's matching TextMeshPro label and sets the progress image fill, so a Progress01
/// of 0.5 fills half the image.
/// </summary>
public class LoadingOverlay_Info
{
    public string LoadingText;

    public string LoadingDescriptionText;

    public string LoadingDialogueText;

    public string LoadingDialogueName;


    public float Progress01;

    public void UpdateLoadingInfo(LoadingOverlayManager manager)
    {
        manager.LoadingTextTmpro.text = LoadingText;
        manager.LoadingDescriptionTmpro.text = LoadingDescriptionText;
        manager.LoadingDialogueTmpro.text = LoadingDialogueText;
        manager.LoadingDialogueNameTmpro.text = LoadingDialogueName;
        manager.ProgressImage.fillAmount = Progress01;
    }
}
