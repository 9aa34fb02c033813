// Stand-in for Mono.Android: Android.Content.PM.PackageManager, what Android knows of the installed app.
namespace Android.Content.PM
{
    public partial class PackageManager : Java.Lang.Object
    {
        public ApplicationInfo GetApplicationInfo(string packageName, int flags) => new ApplicationInfo();

        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo();

        /// <summary>The app's label: its manifest's application label, which Xamarin's template gives as the string
        /// ApplicationName; else the [Activity] label of its main activity, as a launcher shows it.</summary>
        public string GetApplicationLabel(ApplicationInfo info) => StandIn.ResourceTable.Id("string", "ApplicationName") is int id && id != 0 ? StandIn.ResourceTable.GetString(id) : StandIn.Host.Label;

        /// <summary>The stand-in installs the app itself: no store installed it.</summary>
        public string GetInstallerPackageName(string packageName) => null;
    }

    public partial class ApplicationInfo : Java.Lang.Object
    {
        public int TargetSdkVersion => (int)Android.OS.BuildVersionCodes.O;
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        public ApplicationInfo ApplicationInfo => new ApplicationInfo();

        public string VersionName => StandIn.Host.AppAssembly?.GetName().Version?.ToString() ?? "1.0";
    }
}
