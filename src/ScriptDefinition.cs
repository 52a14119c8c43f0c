/*
 * Serializable Inspector groups: the UI objects of a dialogue box, and a named text asset holding
 * a script.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public class DialogueContainer
{
    public GameObject root;
    public GameObject nameRoot;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
}

[System.Serializable]
public class ScriptDefinition
{
    public string name;
    public TextAsset scriptAsset;
}
