/// <summary>
/// Pairs a Unity sprite icon with an app name, serializable so lists of these can be edited in the
/// Inspector.
/// </summary>
[System.Serializable]
public class InGameCellphoneAppIconObj
{
    public UnityEngine.Sprite Icon;
    public string AppName;
}
