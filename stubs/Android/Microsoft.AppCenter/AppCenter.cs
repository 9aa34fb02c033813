// Stand-in for Microsoft.AppCenter: AppCenter, the start of the analytics and crash services; records what it is asked, no network.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static partial class AppCenter
    {
        /// <summary>The level from which AppCenterLog writes its lines (the SDK's default shows only asserts).</summary>
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static void Start(string appSecret, params Type[] services)
        {
            string[] names = services.Select(s => s.Name).ToArray();
            Android.StandIn.AppCenterStandIn.Record(Android.StandIn.AppCenterStandIn.StartedServices, names, "Start " + string.Join(", ", names));
        }
    }
}
