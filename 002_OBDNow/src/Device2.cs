namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Which list of the connection screen a record belongs to.
    /// </summary>
    internal enum Device2
    {
        Primary, Status
    }
}
