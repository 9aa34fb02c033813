namespace OBDNow.CommonCode
{
    /// <summary>
    /// Texts of the line-based requests to the licence server.
    /// </summary>
    internal static class StringLits
    {
        // the first response line of a refused or failed request (as BillingFragment reads it)
        internal const string Error = "ERROR";

        internal const string Http_RequestMethod_Post = "POST";
    }
}
