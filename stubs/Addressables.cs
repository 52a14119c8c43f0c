// Stand-in for Unity Addressables over folders.
// The remote content is a folder (RemoteFolder, set by the host) whose sub-folders are catalogs; a file in one is an
// asset whose key is its name without extension. The local cache lies under Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>Its work runs on the frame after it is made.</summary>
    public class AsyncOperationHandle<T>
    {
        readonly TaskCompletionSource<T> source = new();
        public Task<T> Task => source.Task;
        public T Result { get; private set; }
        public bool IsDone => Task.IsCompleted;
        public float PercentComplete => IsDone ? 1 : 0;
        public event Action<AsyncOperationHandle<T>> Completed;

        internal AsyncOperationHandle(Func<T> work) => Engine.Operations.Add(() =>
        {
            try { source.SetResult(Result = work()); }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                source.SetException(e);
            }
            Completed?.Invoke(this);
        });
    }
}

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator { IEnumerable<object> Keys { get; } }
    internal sealed record Locator(IEnumerable<object> Keys) : IResourceLocator;
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public enum MergeMode { Union }
        public static string RemoteFolder { get; set; }
        static string Cache => Path.Combine(Application.persistentDataPath, "AddressablesCache");
        static string Stored(string catalog) => Path.Combine(Cache, catalog + ".catalog");
        static string Cached(string remoteFile) => Path.Combine(Cache, Path.GetRelativePath(RemoteFolder, remoteFile));
        static string[] Asset(string key) => Directory.GetFiles(RemoteFolder, key + ".*", SearchOption.AllDirectories);
        static string Listing(string catalog) => string.Join("\n", Directory.GetFiles(Path.Combine(RemoteFolder, catalog)).Order().Select(f => Path.GetFileName(f) + " " + new FileInfo(f).Length));

        /// <summary>The catalogs whose remote listing differs from the cached one.</summary>
        public static AsyncOperationHandle<List<string>> CheckForCatalogUpdates(bool autoReleaseHandle = true) =>
            new(() => Directory.GetDirectories(RemoteFolder).Select(Path.GetFileName)
                .Where(c => !File.Exists(Stored(c)) || File.ReadAllText(Stored(c)) != Listing(c)).ToList());

        public static AsyncOperationHandle<List<IResourceLocator>> UpdateCatalogs(IEnumerable<string> catalogs, bool autoReleaseHandle = true) =>
            new(() => catalogs.Select(c =>
            {
                Directory.CreateDirectory(Cache);
                File.WriteAllText(Stored(c), Listing(c));
                return Locate(Path.Combine(RemoteFolder, c));
            }).ToList());

        public static IEnumerable<IResourceLocator> ResourceLocators => Directory.GetDirectories(RemoteFolder).Select(Locate);
        static IResourceLocator Locate(string folder) => new Locator(Directory.GetFiles(folder).Select(Path.GetFileNameWithoutExtension));

        /// <summary>Bytes of the assets' files that are not in the cache yet.</summary>
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(IEnumerable keys) =>
            new(() => keys.Cast<string>().SelectMany(Asset).Distinct()
                .Where(f => !File.Exists(Cached(f))).Sum(f => new FileInfo(f).Length));

        public static AsyncOperationHandle<object> DownloadDependenciesAsync(IEnumerable keys, MergeMode mode, bool autoReleaseHandle) =>
            new(() => keys.Cast<string>().SelectMany(Asset).Select(Fetch).ToList());

        /// <summary>Copies the file into the cache if it is not there.</summary>
        static string Fetch(string file)
        {
            var cached = Cached(file);
            Directory.CreateDirectory(Path.GetDirectoryName(cached));
            if (!File.Exists(cached)) File.Copy(file, cached);
            return cached;
        }

        /// <summary>Fetches the asset's file and makes an AudioClip of it.</summary>
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : Object => new(() =>
        {
            Fetch(Asset((string)key).FirstOrDefault() ?? throw new KeyNotFoundException($"InvalidKeyException: no asset has the key '{key}'"));
            return (T)(Object)new AudioClip { name = (string)key };
        });

        public static void Release<T>(AsyncOperationHandle<T> handle) { }
    }
}
