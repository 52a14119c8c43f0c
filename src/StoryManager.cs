/*
 * Owns the story state shared with ScriptParser: the parser, its line cache, and CurrentPage, the
 * index of the line being shown. A tap runs an empty line, which the parser reads as "advance",
 * and JumpTo runs a jump line. Reload discards the parser, so its cache and history start empty.
 */
using DG.Tweening;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class StoryManager : MonoBehaviour
{
    public static StoryManager instance;
    public ScriptParser scriptParser = new ScriptParser();
    public int CurrentPage;
    void Awake()
    {
        instance = this;
    }
    public List<string> GetCurrentScriptLinesCache => scriptParser.CurrentScriptLinesCache;
    public void Reload()
    {
        scriptParser = new();
        CurrentPage = 0;
    }
    public void JumpTo(string Destination)
    {
        scriptParser.ExecuteLine("jump " + Destination);
    }
    public void OnTap()
    {
        // The empty line does not start with "/", so ScriptParser always passes it to
        // CommandExecute.
        scriptParser.ExecuteLine("");
    }
}
