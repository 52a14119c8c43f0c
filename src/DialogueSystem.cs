using DG.Tweening;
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
    /// <summary>
    /// Each Awake overwrites instance, so the last one awakened wins. InputManager.JumpStoryTo
    /// waits for this to be set after a scene load.
    /// </summary>
    public void Awake()
    {
        instance = this;
    }
}
