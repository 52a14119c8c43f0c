using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;


public class DialogueSystem : MonoBehaviour
{
    /*
     dialogue containers to manage contents for the dialogue system processes
    */
    public DialogueContainer dialogueContainer = new DialogueContainer();

    public static DialogueSystem instance;
    public List<ScriptDefinition> scripts = new List<ScriptDefinition>();
    public GameObject choicesPanel;
    public List<Button> choiceButtons = new List<Button>();
    public bool isAuto;
    public bool isSkip;
    public float autoDelay = 1.5f;
    public float lineShownTime;
    public bool ChoicesVisible => choicesPanel.activeSelf;
    /// <summary>
    /// Each Awake overwrites instance, so the last one awakened wins. InputManager.JumpStoryTo
    /// waits for this to be set after a scene load.
    /// </summary>
    public void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Makes that script's lines current and runs its first line. An unknown name changes nothing.
    /// </summary>
    public void LoadLines(string scriptName)
    {
        ScriptDefinition script = scripts.Find(s => s.name == scriptName);
        if (script == null)
        {
            Debug.LogWarning($"DialogueSystem.LoadLines: there is no script named {scriptName}.");
            return;
        }
        StoryManager story = StoryManager.instance;
        story.scriptParser.CurrentScriptLinesCache = new List<string>(script.scriptAsset.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
        story.CurrentPage = 0;
        story.scriptParser.ExecuteLine(story.GetCurrentScriptLinesCache[0]);
    }
    void Update()
    {
        // Both act through InputManager.OnTap, so visible choices stop them: skip taps every
        // frame, auto once a line has shown for autoDelay.
        if (isSkip || isAuto && Time.time - lineShownTime >= autoDelay)
            InputManager.instance.OnTap();
    }
}
