public static class BadCollect
{
    /// <summary>
    /// Set while the tutorial is shown.
    /// </summary>
    public static bool inTuto;
}
