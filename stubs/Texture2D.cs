// Stand-in for the Unity engine, written from this project's calls: an image held as pixels, white when made.
namespace UnityEngine;

public class Texture2D : Object
{
    public readonly int width, height;
    private readonly Color[] pixels;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
        pixels = new Color[width * height];
        System.Array.Fill(pixels, Color.white);
    }

    public Color GetPixel(int x, int y) => pixels[y * width + x];
    public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
}
