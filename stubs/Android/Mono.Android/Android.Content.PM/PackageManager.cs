// Stand-in for Mono.Android: Android.Content.PM.PackageManager, what Android knows of the installed app.
namespace Android.Content.PM
{
    public partial class PackageManager : Java.Lang.Object
    {
        public ApplicationInfo GetApplicationInfo(string packageName, int flags) => new ApplicationInfo();

        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo();

        /// <summary>The app's label: the [Activity] label of its main activity, as a launcher shows it.</summary>
        public string GetApplicationLabel(ApplicationInfo info) => StandIn.Host.Label;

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
