/*
 * Passes a page index to PhonePageManager.GoToPage, which throws if the index is out of range.
 */
using TMPro;
using UnityEngine;

public class PNagivationHandler : MonoBehaviour
{
    public PPageManager PhonePageManager;
    public void GoToPage(int Page)
    {
        PhonePageManager.GoToPage(Page);
    }
}
