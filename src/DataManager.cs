/*
 * A single shared instance that starts an Addressables load of an audio clip by key and returns
 * the pending handle.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class DataManager
{
    public static DataManager Current { get; } = new DataManager();
    public AsyncOperationHandle<AudioClip> GetAudioClip(string Key)
    {
        return Addressables.LoadAssetAsync<AudioClip>(Key);
    }
}
