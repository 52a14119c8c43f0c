using UnityEngine;

public static class RectTransformExtension
{
    // Returns a tuple of (uiToCameraX, uiToCameraY) ratios
    public static (float, float) GetCanvasToCameraRelation(this RectTransform rt)
    {
        // On-screen width relative to the reference resolution, so 540 of 1080 gives 0.5.
        float widthRatio = rt.GetPixelWidth() / RTransform_Global.instance.ResolutionWidth;
        float heightRatio = rt.GetPixelHeight() / RTransform_Global.instance.ResolutionHeight;

        return (widthRatio, heightRatio);
    }

    // Helpful utility for getting actual pixel dimensions on screen
    public static float GetPixelWidth(this RectTransform rt)
    {
        // TransformVector applies rotation and scale but not position, so this is a size, not a
        // location.
        return rt.TransformVector(rt.rect.width, 0, 0).x;
    }

    public static float GetPixelHeight(this RectTransform rt)
    {
        return rt.TransformVector(0, rt.rect.height, 0).y;
    }
}
