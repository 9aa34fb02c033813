namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Tells whether the service is bound and its interpreter is connected to the scan tool.
    /// </summary>
    internal static class ScanToolConnectionMonitor
    {
        internal static bool CheckConnection()
        {
            if (App.Current.OBDServiceConnection == null || App.Current.OBDServiceConnection.Binder == null)
            {
                return false;
            }

            return App.Current.OBDService.OBDInterpreter != null && App.Current.OBDService.OBDInterpreter.IsConnected;
        }
    }
}
