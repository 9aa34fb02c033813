// Stand-in for Mono.Android: Android.Content.Res.Resources, the app's resources (values, raw files) read from Resources/.
using System;
using System.IO;
using Android.StandIn;
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id) => ResourceTable.GetString(id);


        public Android.Graphics.Color GetColor(int id) => new Android.Graphics.Color(ResourceTable.GetColor(id));

        public int GetDimensionPixelSize(int id) => (int)Math.Round(ResourceTable.GetDimension(id) * DisplayMetrics.Density);

        /// <summary>The id of a resource by name, or 0 (Android's own resources are not looked up by name).</summary>
        public int GetIdentifier(string name, string defType, string defPackage) => defPackage == "android" ? 0 : ResourceTable.Id(defType, name);

        public Stream OpenRawResource(int id) => File.OpenRead(ResourceTable.FileOf("raw", id));

        public partial class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public partial class Theme : Java.Lang.Object
        {
            /// <summary>The stand-in's theme defines no attributes: nothing resolves.</summary>
            public bool ResolveAttribute(int resid, TypedValue outValue, bool resolveRefs) => false;
        }
    }
}
