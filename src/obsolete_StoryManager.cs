/*
 * Keeps an empty NextAction; calling it has no effect.
 */
using DG.Tweening;
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.Networking;


public class obsolete_StoryManager : MonoBehaviour
{
    public void NextAction(bool increment = true)
    {

    }
}
