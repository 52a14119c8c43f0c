using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ScriptParser
{
    public void ExecuteLine(string line)
    {
        // Cleared before every line, including lines skipped as comments.
        InputManager.instance.BlockNext = false;
        // Lines starting with "/" after trimming are skipped. Each "<br>" becomes two spaces and a
        // newline.
        if (!line.Trim().StartsWith("/"))
        {
            CommandExcute(line.Replace("<br>", "  \n"));
        }
    }
    public void ExecuteScript(string[] lines)
    {
        // The early return keeps the do-while from reading element 0 of an empty array.
        if (lines.Length == 0) return;
        int i = 0;
        do
        {
            ExecuteLine(lines[i]);
        } while (++i < lines.Length);
    }
}
