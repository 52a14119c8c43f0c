// Stand-in for the Unity editor's asset database (UnityEditor) over the file system.
// An asset's path is where the host placed it with CreateAsset; a sprite asset is a PNG file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityEditor;

public static class AssetDatabase
{
    static readonly Dictionary<Object, string> paths = new();

    public static void CreateAsset(Object asset, string path) => paths[asset] = path;
    public static string GetAssetPath(Object asset) => paths.GetValueOrDefault(asset, "");

    /// <summary>The PNG files in those folders; a file's path serves as its GUID.</summary>
    public static string[] FindAssets(string filter, string[] searchInFolders) =>
        searchInFolders.SelectMany(folder => Directory.GetFiles(folder, "*.png")).Order().ToArray();

    public static string GUIDToAssetPath(string guid) => guid;

    public static T LoadAssetAtPath<T>(string assetPath) where T : Object
    {
        var texture = new Texture2D(1, 1);
        texture.LoadImage(File.ReadAllBytes(assetPath));
        var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), default);
        sprite.name = Path.GetFileNameWithoutExtension(assetPath);
        return sprite as T;
    }

    public static void SaveAssetIfDirty(Object asset) { }
}

public static class EditorUtility
{
    public static void SetDirty(Object target) { }
}
