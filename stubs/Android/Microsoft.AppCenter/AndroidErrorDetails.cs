// Stand-in for Microsoft.AppCenter.Crashes: AndroidErrorDetails, the Android side of an error report.
namespace Microsoft.AppCenter.Crashes
{
    public partial class AndroidErrorDetails
    {
        internal AndroidErrorDetails(string threadName)
        {
            ThreadName = threadName;
        }

        public string ThreadName { get; }
    }
}
