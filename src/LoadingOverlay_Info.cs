public class LoadingOverlay_Info
{
    public string LoadingText;

    public string LoadingDescriptionText;

    public string LoadingDialogueText;

    public string LoadingDialogueName;


    public float Progress01;
}
