/*
 * Holds the OAuth client settings as static strings, each read from ResourceStrings when the class
 * is first used.
 */
namespace com.cynotec.OBDNow
{
    public static class Constants
    {
        // OAuth
        // For Google login, configure at https://console.developers.google.com/
        public static string AndroidClientId = ResourceStrings.Lookup(13932);
        public static string Scope = ResourceStrings.Lookup(12695);
        public static string AuthorizeUrl = ResourceStrings.Lookup(12614);
        public static string AccessTokenUrl = ResourceStrings.Lookup(12561);
        public static string UserInfoUrl = ResourceStrings.Lookup(12709);

        /// <summary>
        /// These are not readonly, so any code can reassign them at runtime.
        /// </summary>
        public static string AndroidRedirectUrl = ResourceStrings.Lookup(12744);
    }
}
