/*
 * Keeps named UIAnimations. Each Awake overwrites the static MainAnimManager, and GetAnimation
 * returns the first animation with that name, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public static AnimationManager MainAnimManager;
    public List<UIAnimation> animations = new List<UIAnimation>();
    void Awake()
    {
        MainAnimManager = this;
    }
    public UIAnimation GetAnimation(string name)
    {
        return animations.Find(animation => animation.name == name);
    }
}
