using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PartialSpriteManager : MonoBehaviour
{
    [SerializeField]
    public PartialSpriteScrObj PartialSpriteSource;
    public PartialSpriteScrObj SpriteObject => PartialSpriteSource;
    [SerializeField]
    public RawImage previewImage;

    /// <summary>
    /// Lazily yields keys, so PartialSpriteSource only has to be set once the result is iterated.
    /// </summary>
    public IEnumerable<string> GetAllPartsKeys()
    {
        foreach(var part in SpriteObject.PartsSource.GetAllParts())
        {
            yield return part.Key;
        }
    }

    public void RenderPreview(params string[] activeSprites)
    {

    }
}
