namespace GenIA.Serials;

/// <summary>
/// A size as written in project files.
/// </summary>
public class GSize
{
    public int Width { get; set; }
    public int Height { get; set; }

    public GSize(int width, int height)
    {
        Width = width;
        Height = height;
    }

    public Size ToSize() => new(Width, Height);

    public static GSize ToGSize(Size size) => new(size.Width, size.Height);
}
