namespace com.cynotec.OBDNow
{
    internal enum ItemKind
    {
        StandardEntry, SectionTitle
    }
}
