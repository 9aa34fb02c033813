// Stand-in for Microsoft.AppCenter: AppCenterLog writes the SDK's log lines to the output when AppCenter.LogLevel lets them through.
namespace Microsoft.AppCenter
{
    public static partial class AppCenterLog
    {
        public static string LogTag = "AppCenterXamarin";

        public static void Info(string tag, string message)
        {
            if (AppCenter.LogLevel <= LogLevel.Info)
            {
                Android.Util.Log.Info(tag, message);
            }
        }
    }
}
