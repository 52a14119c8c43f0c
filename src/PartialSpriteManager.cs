/*
 * Composes a character preview from the sprite parts held by PartialSpriteSource. GetAllPartsKeys
 * lists the key of every part, and RenderPreview blends the chosen parts into a new texture and
 * shows it on previewImage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class PartialSpriteManager : MonoBehaviour
{
    [SerializeField]
    public PartialSpriteScrObj PartialSpriteSource;
    public PartialSpriteScrObj SpriteObject => PartialSpriteSource;
    [SerializeField]
    public RawImage previewImage;

    public IEnumerable<string> GetAllPartsKeys()
    {
        foreach(var part in SpriteObject.PartsSource.GetAllParts())
        {
            yield return part.Key;
        }
    }

    /// <summary>
    /// Draws the named parts on a canvas of the source's size, in ZIndex order and alpha-blended,
    /// and shows it in previewImage. Unknown keys are skipped.
    /// </summary>
    public void RenderPreview(params string[] activeSprites)
    {
        ISpritePartsSource source = SpriteObject.PartsSource;
        Texture2D canvas = new Texture2D(source.GetCanvasWidth(), source.GetCanvasHeight());
        Color[] pixels = canvas.GetPixels();
        // Keys that GetPart cannot find are dropped before sorting; lower ZIndex values draw
        // first, so higher ones end on top.
        foreach (SpritePartBase part in activeSprites.Select(source.GetPart).Where(part => part != null).OrderBy(part => part.partInfo.ZIndex))
        {
            Sprite sprite = part.GetSprite();
            Color[] spritePixels = sprite.texture.GetPixels();
            for (int y = 0; y < sprite.rect.height; y++)
            {
                for (int x = 0; x < sprite.rect.width; x++)
                {
                    // Left and Top place the part on the canvas; pixels that fall outside it are
                    // skipped.
                    int canvasX = part.partInfo.Left + x, canvasY = part.partInfo.Top + y;
                    if (canvasX < 0 || canvasY < 0 || canvasX >= canvas.width || canvasY >= canvas.height) continue;
                    // Reads from the whole texture, offset by the sprite's rect, so atlas sprites
                    // work; GetPixels needs the texture to be readable.
                    Color color = spritePixels[((int)sprite.rect.y + y) * sprite.texture.width + (int)sprite.rect.x + x];
                    ref Color target = ref pixels[canvasY * canvas.width + canvasX];
                    // Source-over blending: a red pixel with alpha 0.5 over opaque white gives (1,
                    // 0.5, 0.5) with alpha 0.5 + 1 × 0.5 = 1.
                    float alpha = color.a + target.a * (1 - color.a);
                    target = Color.Lerp(target, color, color.a);
                    target.a = alpha;
                }
            }
        }
        canvas.SetPixels(pixels);
        canvas.Apply();
        previewImage.texture = canvas;
    }
}
