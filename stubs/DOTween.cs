// Stand-in for DOTween (DG.Tweening): the tweens the game starts, linear, advanced by the engine's frame loop in game time.
using System;
using TMPro;
using UnityEngine;

namespace DG.Tweening;

public delegate void TweenCallback();

public class Tween
{
    readonly UnityEngine.Object target;
    readonly float duration;
    readonly Action<float> apply;
    float elapsed;
    TweenCallback onComplete;

    internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
    {
        this.target = target;
        this.duration = duration;
        this.apply = apply;
        Engine.Tweens.Add(this);
    }

    public Tween OnComplete(TweenCallback action)
    {
        onComplete = action;
        return this;
    }

    /// <summary>A tween whose target is destroyed is killed.</summary>
    internal void Advance(float deltaTime)
    {
        if (!target) { Engine.Tweens.Remove(this); return; }
        elapsed += deltaTime;
        // Here k is applied with no easing; DOTween eases with OutQuad by default.
        float k = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        apply(k);
        if (k < 1) return;
        Engine.Tweens.Remove(this);
        onComplete?.Invoke();
    }
}

public static class ShortcutExtensions
{
    static float Lerp(float from, float to, float k) => from + (to - from) * k;

    public static Tween DOMove(this Transform t, Vector3 to, float duration)
    {
        var from = t.position;
        return new(t, duration, k => t.position = new(Lerp(from.x, to.x, k), Lerp(from.y, to.y, k), Lerp(from.z, to.z, k)));
    }

    public static Tween DOAnchorPosX(this RectTransform t, float to, float duration)
    {
        var from = t.anchoredPosition.x;
        return new(t, duration, k => t.anchoredPosition = new(Lerp(from, to, k), t.anchoredPosition.y));
    }

    public static Tween DOFade(this CanvasGroup group, float to, float duration)
    {
        var from = group.alpha;
        return new(group, duration, k => group.alpha = Lerp(from, to, k));
    }

    public static Tween DOFade(this TMP_Text text, float to, float duration)
    {
        var from = text.color.a;
        return new(text, duration, k => text.color.a = Lerp(from, to, k));
    }
}
