// Stand-in for Mono.Android: Android.Content.ComponentName, names a service or activity class.
namespace Android.Content
{
    public sealed partial class ComponentName : Java.Lang.Object
    {
        readonly string name;

        public ComponentName(string pkg, string cls)
        {
            name = pkg + "/" + cls;
        }

        public override string ToString() => name;
    }
}
