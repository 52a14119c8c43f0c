using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections;

[CreateAssetMenu(fileName = "InUnitySpriteSource", menuName = "Scriptable Objects/InUnitySpriteSource")]
public partial class InUnitySpritePartsSource : ScriptableObject, ISpritePartsSource
{
    [SerializeField]
    public List<InUnitySpritePart> parts = new List<InUnitySpritePart>();
    Dictionary<string, SpritePartBase> partsDict = new Dictionary<string, SpritePartBase>();
    void EnsureDictionary()
    {
        partsDict = new Dictionary<string, SpritePartBase>();
        foreach (var part in parts)
            partsDict[part.Key] = part;
    }
    public int GetCanvasHeight()
    {
        // Derive from sprite rect of first part, fallback to 1
        foreach (var p in parts)
            return p.partInfo.Height;
        return 1;
    }

    public int GetCanvasWidth()
    {
        // Derive from sprite rect of first part, fallback to 1
        foreach (var p in parts)
            return p.partInfo.Width;
        return 1;
    }
    public void RebuildDictionary()
    {
        EnsureDictionary();
    }
    [ContextMenu("Auto-Populate Sprites from Folder")]
    public void AutoPopulateSprites()
    {
#if UNITY_EDITOR
        string folderPath = UnityEditor.AssetDatabase.GetAssetPath(this);
        string directoryPath = Path.GetDirectoryName(folderPath);

        if (!Directory.Exists(directoryPath)) return;

        // Find all Sprites (.png) in this specific folder
        string[] guids = UnityEditor.AssetDatabase.FindAssets("t:Sprite", new string[] { directoryPath });
        List<InUnitySpritePart> newParts = new();

        foreach (string guid in guids)
        {
            string assetPath = UnityEditor.AssetDatabase.GUIDToAssetPath(guid);
            Sprite sprite = UnityEditor.AssetDatabase.LoadAssetAtPath<Sprite>(assetPath);

            if (sprite != null)
            {
                newParts.Add(new()
                {
                    partInfo = sprite.ExtractMetadata(),
                    sprite = sprite,
                });
            }
        }

        parts = newParts;
        EnsureDictionary();

        // Mark as dirty to ensure Unity saves the changes
        UnityEditor.EditorUtility.SetDirty(this);
        UnityEditor.AssetDatabase.SaveAssetIfDirty(this);

        Debug.Log($"Successfully added {parts.Count} sprites.");
#endif
    }
    [ContextMenu("Re-Enumerate Parts")]
    public void ReEnumerateParts()
    {
        foreach (var part in parts)
        {
            if (part.sprite == null) continue;

            part.partInfo = part.sprite.ExtractMetadata();
            Debug.Log("Loading:" + part);
        }
        EnsureDictionary();
    }
    private void OnValidate()
    {
        AutoPopulateSprites();
    }
    public IEnumerable<SpritePartBase> GetAllParts()
    {
        return parts.OfType<SpritePartBase>();
    }

    public SpritePartBase GetPart(string key)
    {
        return partsDict.TryGetValue(key, out var info) ? info : default;
    }

    public IEnumerable<string> Keys()
    {
        return partsDict.Keys;
    }
}
