/*
 * Builds small PNG sprite parts in the game's Sprites folder and checks how the parts source, the
 * sprite states and the partial sprite preview use them, along with the canvas pixel metrics.
 * Pixel indices count from the bottom row, as in Texture2D, so on a 4x4 texture index 9 is row 2,
 * column 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteTests
{
    /// <summary>Three 4x4 parts: a red body, a blue eye pixel (9) and a green mouth pixel (1).</summary>
    static Game WithParts()
    {
        var game = new Game();
        Directory.CreateDirectory(Path.Combine(game.Folder, "Sprites"));
        foreach (var (name, color, at) in new[] { ("body", new Color(1, 0, 0), -1), ("eyes", new Color(0, 0, 1), 9), ("mouth", new Color(0, 1, 0), 1) })
        {
            var texture = new Texture2D(4, 4);
            // A negative position fills every pixel with the colour. Otherwise only that one pixel
            // is coloured and the rest are transparent black.
            texture.SetPixels(Enumerable.Range(0, 16).Select(i => at < 0 || i == at ? color : default).ToArray());
            File.WriteAllBytes(Path.Combine(game.Folder, "Sprites", name + ".png"), texture.EncodeToPNG());
        }
        return game.Start("load StoryMain", "call InUnitySpritePartsSource AutoPopulateSprites");
    }

    [Fact]
    public void PartsComeFromTheFolderBesideTheAsset()
    {
        using var game = WithParts();
        // The keys come out sorted by file name, and the canvas width is the 4 px width of the
        // parts.
        Assert.Equal("body\neyes\nmouth\n4\n", game.Run("call InUnitySpritePartsSource Keys", "call InUnitySpritePartsSource GetCanvasWidth"));
        var parts = game.Player.Scenes.SpriteParts;
        parts.ReEnumerateParts();
        Assert.Equal("eyes", parts.GetPart("eyes").GetSprite().name);
        Assert.Null(parts.GetPart("nose"));
        Assert.Equal(1, ScriptableObject.CreateInstance<InUnitySpritePartsSource>().GetCanvasHeight());
    }

    [Fact]
    public void StatesAreAddedReplacedAndLookedUp()
    {
        using var game = WithParts();
        // A state with a name is accepted (True), and one with an empty name is refused (False).
        Assert.Equal("True\nFalse\n", game.Run("call PartialSpriteScrObj AddOrUpdateState Happy body eyes", "call PartialSpriteScrObj AddOrUpdateState \"\" body"));
        var states = game.Player.Scenes.SpriteStates;
        Assert.Equal(2, states.GetPartsForState("Happy").Count());
        Assert.True(states.TryAddState(new PartialSpriteState { StateName = "Happy", ActiveSpriteKeys = new[] { "mouth", "nose" } }));
        // Adding under an existing name replaces the state, and the key "nose", which matches no
        // part, is left out.
        Assert.Equal("mouth", Assert.Single(states.GetPartsForState("Happy")).Key);
        Assert.True(states.HasState("Happy") && states.GetState("Sad") == null && !states.GetPartsForState("Sad").Any());
        Assert.Equal("Happy", Assert.Single(states.GetAllKeys()));
    }

    [Fact]
    public void PreviewDrawsTheNamedPartsInOrder()
    {
        using var game = WithParts();
        Assert.Equal(new[] { "body", "eyes", "mouth" }, Game.Get<PartialSpriteManager>().GetAllPartsKeys());
        game.Run("call PartialSpriteManager RenderPreview body eyes nose", "screen");
        var png = new Texture2D(1, 1);
        png.LoadImage(File.ReadAllBytes(Path.Combine(game.Data, "screen", "Preview.png")));
        var pixels = png.GetPixels();
        Assert.Equal(new Color(0, 0, 1), pixels[9]);
        // Of 16 body pixels, only pixel 9 is covered by the eye, which leaves 15 red. The mouth is
        // not named, and "nose" matches no part.
        Assert.Equal(15, pixels.Count(p => p.Equals(new Color(1, 0, 0))));
    }

    [Fact]
    public void ScreenMetricsFollowTheReferenceResolution()
    {
        using var game = new Game().Start("load StoryMain");
        var rt = (RectTransform)Game.Object("Preview").transform;
        rt.sizeDelta = new Vector2(540, 480);
        // 540 / 1080 = 0.5 and 480 / 1920 = 0.25, so the reference resolution is 1080 x 1920.
        Assert.Equal((0.5f, 0.25f), rt.GetCanvasToCameraRelation());
        rt.parent.localScale = new Vector3(2, 2, 1);
        // A parent scale of 2 doubles 540 x 480 into 1080 x 960 pixels.
        Assert.Equal((1080, 960), (rt.GetPixelWidth(), rt.GetPixelHeight()));
    }
}
