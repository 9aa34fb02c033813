namespace com.cynotec.OBDNow
{
    abstract class CipherBase
    {
    }
}
