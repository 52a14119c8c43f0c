// Stand-in for Unity's value types and assets (UnityEngine): vectors, colours, sprites, textures, audio, text.
// PNG reading and writing is handed to StbImageSharp and StbImageWriteSharp; no sound is played.
using System;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine;

/// <summary>
/// Sprite.Create here ignores the pivot argument and keeps only the texture and rect, while Unity
/// stores the pivot on the sprite.
/// </summary>
public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    public static Color Lerp(Color from, Color to, float t) =>
        new(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
}

public class Sprite : Object
{
    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture, rect = rect };
}

public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}

/// <summary>Pixels are stored bottom row first, as in Unity; PNG rows run top first.</summary>
public class Texture2D : Texture
{
    Color[] pixels;
    public Texture2D(int width, int height) => (this.width, this.height, pixels) = (width, height, new Color[width * height]);
    public Color[] GetPixels() => (Color[])pixels.Clone();
    public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
    /// <summary>
    /// Apply does nothing in this stub, while Unity uploads the changed pixels to the GPU.
    /// </summary>
    public void Apply() { }
    int Png(int i) => ((height - 1 - i / width) * width + i % width) * 4;

    public bool LoadImage(byte[] data)
    {
        var image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
        (width, height, pixels) = (image.Width, image.Height, new Color[image.Width * image.Height]);
        for (int i = 0; i < pixels.Length; i++)
        {
            var d = image.Data.AsSpan(Png(i), 4);
            pixels[i] = new(d[0] / 255f, d[1] / 255f, d[2] / 255f, d[3] / 255f);
        }
        return true;
    }

    public byte[] EncodeToPNG()
    {
        var data = new byte[pixels.Length * 4];
        for (int i = 0; i < pixels.Length; i++)
        {
            var c = pixels[i];
            new[] { c.r, c.g, c.b, c.a }.Select(v => (byte)(v * 255 + 0.5f)).ToArray().CopyTo(data, Png(i));
        }
        var stream = new MemoryStream();
        new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
        return stream.ToArray();
    }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Play only records whether a clip is set, so isPlaying stays true until Stop, while Unity
    /// clears it when a clip that is not looping ends.
    /// </summary>
    public void Play() => isPlaying = clip != null;
    public void Stop() => isPlaying = false;
}

public class TextAsset : Object
{
    public TextAsset(string text) => this.text = text;
    public string text { get; }
}

public class CanvasGroup : Component
{
    public float alpha = 1;
    public bool interactable = true;
}
