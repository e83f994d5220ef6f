namespace GenIA
{
    /// <summary>
    /// Values shared program-wide (opened with <c>using static</c> where they are needed).
    /// </summary>
    public static class GlobalVars
    {
    }
}
