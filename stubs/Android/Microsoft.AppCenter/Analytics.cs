// Stand-in for Microsoft.AppCenter.Analytics: Analytics records each event it is asked to track (AppCenterStandIn.Events), no network.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static partial class Analytics
    {
        public static Task SetEnabledAsync(bool enabled)
        {
            Android.StandIn.AppCenterStandIn.AnalyticsEnabled = enabled;
            return Task.CompletedTask;
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var copy = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
            Android.StandIn.AppCenterStandIn.Record(Android.StandIn.AppCenterStandIn.Events, new Android.StandIn.AppCenterStandIn.TrackedEvent(name, copy), "TrackEvent " + name + Android.StandIn.AppCenterStandIn.Describe(copy));
        }
    }
}
