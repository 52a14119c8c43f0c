using System.Collections;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class UIAnimation
{
    public string name;
    public RectTransform target;
    public Vector2 position;
    public float duration;
    /// <summary>
    /// Moves target to position over duration; a coroutine that yields it waits until it ends.
    /// </summary>
    public IEnumerator StartAnim()
    {
        target.DOMove(position, duration);
        yield return new WaitForSeconds(duration);
    }
}
