/*
 * Stores named sprite states, each a list of part keys, over an InUnitySpritePartsSource. The
 * serialized states list fills stateDict once, in OnEnable. TryAddState and AddOrUpdateState write
 * only to stateDict; they warn about keys the parts source lacks but store the state anyway.
 * GetPartsForState turns a state's keys into parts and skips the unknown ones.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "PartialSpriteScrObj", menuName = "Scriptable Objects/PartialSpriteScrObj")]
public partial class PartialSpriteScrObj : ScriptableObject
{
    [SerializeField]
    public InUnitySpritePartsSource InUnitySpritesSource;
    [SerializeField]
    List<PartialSpriteState> states = new List<PartialSpriteState>();
    /// <summary>
    /// Keyed by StateName; when two entries in states share a name, the later one wins.
    /// </summary>
    Dictionary<string, PartialSpriteState> stateDict;
    void OnEnable()
    {
        BuildDictionary();
    }
    /// <summary>
    /// Builds stateDict from the states once; force builds it again.
    /// </summary>
    void BuildDictionary(bool force = false)
    {
        if (stateDict != null && !force) return;
        stateDict = new Dictionary<string, PartialSpriteState>();
        foreach (var state in states)
            stateDict[state.StateName] = state;
    }
    public ISpritePartsSource PartsSource => InUnitySpritesSource;
    [ContextMenu("Force Rebuild Dictionary")]
    public void ReEnumerateParts()
    {
        InUnitySpritesSource.ReEnumerateParts();
        // Forcing the rebuild drops any state added since through TryAddState, because such states
        // are not in the states list.
        RebuildDictionary(true);
    }
    public void RebuildDictionary(bool force = false)
    {
        InUnitySpritesSource.RebuildDictionary();
        // Without force, an existing stateDict is kept and only the parts source's dictionary is
        // rebuilt.
        BuildDictionary(force);
    }
    public IEnumerable<PartialSpriteState> GetAllStates()
    {
        // Lazy: stateDict is read as the result is enumerated, and adding a state during
        // enumeration makes the enumerator throw.
        foreach (KeyValuePair<string, PartialSpriteState> pair in stateDict)
        {
            yield return pair.Value;
        }
    }
    public ICollection<string> GetAllKeys()
    {
        // Returns the dictionary's live key collection, so it shows later additions.
        return stateDict.Keys;
    }
    public bool HasState(string stateName) => stateDict.ContainsKey(stateName);

    public PartialSpriteState GetState(string stateName) => stateDict.TryGetValue(stateName, out var value) ? value : default;
    public IEnumerable<SpritePartBase> GetPartsForState(string stateName)
    {
        // An unknown state, or one whose key list is null, yields nothing.
        if (stateDict.TryGetValue(stateName, out PartialSpriteState state) && state.ActiveSpriteKeys != null)
        {
            foreach (var key in state.ActiveSpriteKeys)
            {
                if (this.PartsSource.GetPart(key) is SpritePartBase result)
                {
                    yield return result;
                }
            }
        }
    }

    /// <summary>
    /// Adds or updates a state with the provided list of part keys. Returns false if StateName is empty.
    /// </summary>

    public bool AddOrUpdateState(string StateName, params string[] StateKeys)
    {
        // Same as TryAddState, so a state with an existing name is replaced.
        return TryAddState(StateName, StateKeys);
    }
    public bool TryAddState(PartialSpriteState state)
    {
        if (state == null || string.IsNullOrEmpty(state.StateName))
        {
            Debug.LogWarning($"Attempted to add a state with null or empty name to {name}.");
            return false;
        }

        // Validate if all keys in state.ActiveSpriteKeys exist in PartsSource
        foreach (var key in state.ActiveSpriteKeys)
        {
            if (PartsSource.GetPart(key) == null)
            {
                Debug.LogWarning($"State '{state.StateName}' contains unknown key '{key}'.");
            }
        }

        // Added states live only in stateDict; the serialized states list does not change, so they
        // are not saved with the asset.
        stateDict[state.StateName] = state;
        return true;
    }
    public bool TryAddState(string stateName, params string[] stateKeys)
    {

        if (string.IsNullOrEmpty(stateName))
        {
            Debug.LogWarning($"Attempted to add a state with null or empty name to {name}.");
            return false;
        }

        PartialSpriteState state = new PartialSpriteState
        {
            StateName = stateName,
            ActiveSpriteKeys = stateKeys
        };

        // Validate if all keys in state.ActiveSpriteKeys exist in PartsSource
        foreach (var key in state.ActiveSpriteKeys)
        {
            if (PartsSource.GetPart(key) == null)
            {
                Debug.LogWarning($"State '{state.StateName}' contains unknown key '{key}'.");
            }
        }
        stateDict[state.StateName] = state;
        return true;
    }
}
