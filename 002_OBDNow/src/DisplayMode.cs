namespace com.cynotec.OBDNow
{
    /// <summary>
    /// How the live values are listed: compact rows or the full list (ScanResultAdapter calls them Normal and Detailed).
    /// </summary>
    internal enum DisplayMode
    {
        Compact, Full, Normal = Compact, Detailed = Full
    }
}
