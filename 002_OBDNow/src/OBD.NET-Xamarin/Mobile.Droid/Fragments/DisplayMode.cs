namespace com.cynotec.OBDNow
{
    /// <summary>
    /// How the live values are listed: compact rows or the full list.
    /// </summary>
    internal enum DisplayMode
    {
        Compact, Full, Normal, Detailed
    }
}
