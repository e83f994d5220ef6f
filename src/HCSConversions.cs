namespace GenIA
{
    /// <summary>
    /// Colour conversions (opened with <c>using static</c> by the drawing code).
    /// </summary>
    public static class HCSConversions
    {
    }
}
