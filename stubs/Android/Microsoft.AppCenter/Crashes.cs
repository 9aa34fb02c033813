// Stand-in for Microsoft.AppCenter.Crashes: Crashes records each error it is asked to track (AppCenterStandIn.Errors), no network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public static partial class Crashes
    {
        public static Func<ErrorReport, bool> ShouldProcessErrorReport;
        public static Func<ErrorReport, IEnumerable<ErrorAttachmentLog>> GetErrorAttachments;

        public static event EventHandler<SendingErrorReportEventArgs> SendingErrorReport;
        public static event EventHandler<SentErrorReportEventArgs> SentErrorReport;
        public static event EventHandler<FailedToSendErrorReportEventArgs> FailedToSendErrorReport;

        public static Task SetEnabledAsync(bool enabled)
        {
            Android.StandIn.AppCenterStandIn.CrashesEnabled = enabled;
            return Task.CompletedTask;
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            var report = new ErrorReport(exception, new AndroidErrorDetails(Thread.CurrentThread.Name));
            var copy = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
            var error = new Android.StandIn.AppCenterStandIn.TrackedError(report, copy, attachments.ToList());
            Android.StandIn.AppCenterStandIn.Record(Android.StandIn.AppCenterStandIn.Errors, error, "TrackError " + exception.GetType().Name + ": " + exception.Message + Android.StandIn.AppCenterStandIn.Describe(copy));
        }
    }
}
