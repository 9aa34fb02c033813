// Stand-in for Mono.Android: Android.OS.Environment, the external storage: DataFolder/sdcard of the host.
using System.IO;

namespace Android.OS
{
    public partial class Environment : Java.Lang.Object
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                string path = Path.Combine(StandIn.Host.DataFolder, "sdcard");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }
    }
}
