using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An app's icon on a phone page: "Icon" and "AppName" come from its params, and a click hands
/// the name to the phone's PPageManager.
/// </summary>
public class PAppIcon : MonoBehaviour, IPhonePageOwnedComp
{
    public Image Icon;
    public TMP_Text AppName;
    public Button Button;
    public Dictionary<string, object> Params { get; set; }
    public GameObject ComponentInstance => gameObject;
    public void OnInit()
    {
        Icon.sprite = Params.GetValueOrDefault("Icon") as Sprite;
        AppName.text = Params.GetValueOrDefault("AppName") as string;
        Button.onClick.AddListener(() => GetComponentInParent<PPageManager>().ButtonClicked(AppName.text));
    }
}
