using UnityEngine;

public static class SpriteExtension
{
    /// <summary>
    /// The SpritePartInfo of a sprite: its name as Key and LogicalName, its rect as Left, Top,
    /// Width and Height.
    /// </summary>
    public static SpritePartInfo ExtractMetadata(this Sprite sprite)
    {
        return new SpritePartInfo
        {
            Key = sprite.name,
            LogicalName = sprite.name,
            Left = (int)sprite.rect.x,
            Top = (int)sprite.rect.y,
            Width = (int)sprite.rect.width,
            Height = (int)sprite.rect.height,
        };
    }
}
