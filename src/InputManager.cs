/*
 * Turns player input into story actions. The toolbar handlers toggle DialogueSystem's auto and
 * skip flags or open and close the history overlay. OnTap and the Space key both forward a tap to
 * StoryManager, unless choices are showing; then they only set BlockNext, which ScriptParser
 * clears each time it runs a line. Each Space press also writes a stack trace to a log file under
 * the IO Path object's folder, on a thread-pool task. JumpStoryTo reloads the StoryMain scene and
 * restarts the story at a named script with auto mode on.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;


class InputManager : MonoBehaviour
{
    bool blockNext = false;
    /// <summary>
    /// Every assignment is logged as a warning with the old and new values, even when the value
    /// does not change.
    /// </summary>
    public bool BlockNext { get => blockNext; set { Debug.LogWarning($"InputManager.BlockNext: {blockNext} -> {value}"); blockNext = value; } }
    public static InputManager instance;
    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        SpaceOrTap();
    }
    public void XButtonClicked()
    {
        // close overlay
        OverlaySystem.instance.DialogueHistoryFadeOut();
    }
    public void AutoButtonClicked()
    {
        DialogueSystem.instance.isAuto = !DialogueSystem.instance.isAuto;
        // Turning auto on also turns skip off; turning it off leaves skip as it is.
        if (DialogueSystem.instance.isAuto)
        {
            DialogueSystem.instance.isSkip = false;
        }

    }
    public void HistoryButtonClicked()
    {
        // open new
        OverlaySystem.instance.DialogueHistoryFadeIn();
    }
    public void SkipButtonClicked()
    {
        DialogueSystem.instance.isSkip = !DialogueSystem.instance.isSkip;
    }
    public void JumpStoryTo(string destination)
    {
        SceneManager.LoadSceneAsync("StoryMain").completed += async (op) =>
        {
            // Without a StoryManager in the loaded scene the reload and jump are skipped, but auto
            // mode is still set below.
            if (StoryManager.instance)
            {
                StoryManager.instance.Reload();
                StoryManager.instance.JumpTo(destination);
            }
            // Yields until DialogueSystem's Awake has set its instance, then yields once more
            // before setting the flags.
            while (DialogueSystem.instance == null)
                await Task.Yield();
            await Task.Yield();
            DialogueSystem.instance.isAuto = true;
            DialogueSystem.instance.isSkip = false;
            Debug.Log("Jump Completed");
        };
    }
    public void OnTap()
    {
        if (DialogueSystem.instance.ChoicesVisible)
        {
            BlockNext = true;
            return;
        } 
        if(StoryManager.instance)
            StoryManager.instance.OnTap();
    }
    public void SpaceOrTap()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (DialogueSystem.instance.ChoicesVisible)
            {
                BlockNext = true;
                return;
            }
            else
            {
                if (StoryManager.instance)
                    StoryManager.instance.OnTap();
            }
            string savePath = GameObject.FindGameObjectWithTag("IO Path").GetComponent<IOPath>().Path;
            Task.Run(async () =>
            {
                // Get current stack trace in string form
                string stack = Application.platform + "\n" + new System.Diagnostics.StackTrace(true).ToString();

                Directory.CreateDirectory(savePath + "/Logs");
                // The name has millisecond resolution, so each press gets a file of its own.
                var file = File.CreateText($"{savePath}/Logs/LOG_{DateTime.Now:yy_MM_dd_HH_mm_ss_fff}.log");
                await file.WriteLineAsync(stack);
                file.Close();
            });
        }
    }
}
