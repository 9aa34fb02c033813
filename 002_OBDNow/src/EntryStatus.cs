namespace com.cynotec.OBDNow
{
    internal enum EntryStatus
    {
        Normal, Highlighted
    }
}
