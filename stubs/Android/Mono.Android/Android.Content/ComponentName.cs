// Stand-in for Mono.Android: Android.Content.ComponentName, names a service or activity class.
namespace Android.Content
{
    public sealed partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }
}
