/*
 * Runs a story script one line at a time against DialogueSystem. StoryManager holds the current
 * index in CurrentPage, and the lines sit in CurrentScriptLinesCache. ExecuteLine skips comment
 * lines that start with "/". CommandExecute treats an empty line as a tap that moves to the next
 * non-comment line, "jump X" as a switch to script X, and "choice ..." as a set of buttons.
 * Anything else is text to show and add to the history.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ScriptParser
{
    public List<string> CurrentScriptLinesCache = new List<string>();
    /// <summary>
    /// Grows for as long as the parser lives; StoryManager.Reload replaces the parser, which starts
    /// it empty again.
    /// </summary>
    string history = "";
    public void ExecuteLine(string line)
    {
        // Every line run, comment or not, clears BlockNext.
        InputManager.instance.BlockNext = false;
        if (!line.Trim().StartsWith("/"))
        {
            CommandExecute(line.Replace("<br>", "  \n"));
        }
    }
    public void ExecuteScript(string[] lines)
    {
        if (lines.Length == 0) return;
        int i = 0;
        // These lines run directly and are not stored in CurrentScriptLinesCache, so an empty one
        // advances the cached script.
        do
        {
            ExecuteLine(lines[i]);
        } while (++i < lines.Length);
    }
    void CommandExecute(string line)
    {
        DialogueSystem dialogue = DialogueSystem.instance;
        if (line.Length == 0)
        {
            // A tap: the next line that is not a comment runs. After the last line nothing changes.
            int page = StoryManager.instance.CurrentPage + 1;
            while (page < CurrentScriptLinesCache.Count && CurrentScriptLinesCache[page].StartsWith("/"))
                page++;
            if (page >= CurrentScriptLinesCache.Count) return;
            StoryManager.instance.CurrentPage = page;
            ExecuteLine(CurrentScriptLinesCache[page]);
        }
        else if (line.StartsWith("jump "))
        {
            dialogue.LoadLines(line.Substring(5));
        }
        else if (line.StartsWith("choice "))
        {
            // "choice LABEL=SCRIPT|LABEL=SCRIPT": one button per option; a click hides the choices
            // and jumps to that script.
            string[] options = line.Substring(7).Split('|');
            dialogue.choicesPanel.SetActive(true);
            for (int i = 0; i < dialogue.choiceButtons.Count; i++)
            {
                Button button = dialogue.choiceButtons[i];
                // Buttons beyond the option count are hidden; options beyond the button count are
                // never shown.
                button.gameObject.SetActive(i < options.Length);
                if (i >= options.Length) continue;
                // With "Go=Park", the button reads "Go" and a click loads script "Park"; each
                // listener captures its own option array.
                string[] option = options[i].Split('=');
                button.GetComponentInChildren<TMP_Text>().text = option[0];
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    dialogue.choicesPanel.SetActive(false);
                    dialogue.LoadLines(option[1]);
                });
            }
        }
        else
        {
            // "Name: text" is a dialogue line; a line without ": " is narration.
            int colon = line.IndexOf(": ");
            dialogue.dialogueContainer.nameRoot.SetActive(colon >= 0);
            dialogue.dialogueContainer.nameText.text = colon >= 0 ? line.Substring(0, colon) : "";
            // "Guide: Hello" shows the name "Guide" and the text "Hello"; ": " must include the
            // space to count.
            dialogue.dialogueContainer.dialogueText.text = colon >= 0 ? line.Substring(colon + 2) : line;
            dialogue.lineShownTime = Time.time;
            history += line + "\n";
            OverlaySystem.instance.SetDialogueHistoryText(history);
        }
    }
}
