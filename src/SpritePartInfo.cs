/*
 * A sprite part pairs partInfo, which supplies its Key, with a sprite; the base class gives none,
 * InUnitySpritePart its serialized one.
 */
using UnityEngine;
using System;

[Serializable]
public class InUnitySpritePart : SpritePartBase
{
    public Sprite sprite;
    public override Sprite GetSprite()
    {
        return sprite;
    }
}

[Serializable]
public abstract class SpritePartBase
{
    public SpritePartInfo partInfo;
    public string Key => partInfo.Key;
    public virtual Sprite GetSprite()
    {
        return null;
    }
}
