/*
 * A serializable entry that pairs a prefab with its own parameter dictionary and a list of shared
 * parameter names.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PageOwnerItem
{
    public GameObject prefab;
    public Dictionary<string, object> extraComponentParams = new Dictionary<string, object>();
    public List<string> sharedComponentParams = new List<string>();
}
