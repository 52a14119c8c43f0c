/*
 * Scriptable object assets for pages: a PagesObj lists PageItemsObj assets, each holding app icon
 * entries, owner items and a shared data dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PageObj", menuName = "Scriptable Objects/PageObj")]
public class PagesObj : ScriptableObject
{
    public List<PageItemsObj> PagesItems;
}

[CreateAssetMenu(fileName = "PageItemsObj", menuName = "Scriptable Objects/PageItemsObj")]
public class PageItemsObj : ScriptableObject
{
    [SerializeField]
    public List<InGameCellphoneAppIconObj> Apps;//icon and name of apps
    public List<PageOwnerItem> itemList = new List<PageOwnerItem>();
    /// <summary>
    /// Unity's serializer does not save dictionaries, so this only holds values set at runtime.
    /// </summary>
    public Dictionary<string, object> availableSharedData = new Dictionary<string, object>();
}
