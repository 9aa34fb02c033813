// Stand-in for Microsoft.AppCenter: what the app asked of AppCenter, Analytics and Crashes, kept for the host and tests to read.
using System.Collections.Generic;
using System.Linq;
using Microsoft.AppCenter.Crashes;

namespace Android.StandIn
{
    public static partial class AppCenterStandIn
    {
        public sealed record TrackedEvent(string Name, IReadOnlyDictionary<string, string> Properties);

        public sealed record TrackedError(ErrorReport Report, IReadOnlyDictionary<string, string> Properties, IReadOnlyList<ErrorAttachmentLog> Attachments);

        /// <summary>The services named in each AppCenter.Start call.</summary>
        public static readonly List<string[]> StartedServices = new List<string[]>();

        /// <summary>The events given to Analytics.TrackEvent, in order.</summary>
        public static readonly List<TrackedEvent> Events = new List<TrackedEvent>();

        /// <summary>The errors given to Crashes.TrackError, in order.</summary>
        public static readonly List<TrackedError> Errors = new List<TrackedError>();

        public static bool AnalyticsEnabled { get; internal set; }

        public static bool CrashesEnabled { get; internal set; }

        internal static void Record<T>(List<T> list, T item, string line)
        {
            lock (list)
            {
                list.Add(item);
            }
            Android.Util.Log.Info("AppCenter", line);
        }

        internal static string Describe(IReadOnlyDictionary<string, string> properties)
        {
            return properties.Count == 0 ? string.Empty : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }
}
