// Stand-in for Microsoft.AppCenter.Crashes: ErrorReport, the exception of a tracked error and the thread it came from.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public partial class ErrorReport
    {
        internal ErrorReport(Exception exception, AndroidErrorDetails androidDetails)
        {
            Exception = exception;
            AndroidDetails = androidDetails;
        }

        public Exception Exception { get; }

        public AndroidErrorDetails AndroidDetails { get; }
    }
}
