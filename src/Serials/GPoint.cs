namespace GenIA.Serials;

/// <summary>
/// A point as written in project files.
/// </summary>
public class GPoint
{
    public float X { get; set; }
    public float Y { get; set; }

    public GPoint(float x, float y)
    {
        X = x;
        Y = y;
    }
}
