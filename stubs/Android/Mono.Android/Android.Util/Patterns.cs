// Stand-in for Mono.Android: Android.Util.Patterns, ready-made patterns (an e-mail address: local part, @, domain with a dot).
namespace Android.Util
{
    public sealed partial class Patterns : Java.Lang.Object
    {
        public static readonly Java.Util.Regex.Pattern EmailAddress = new Java.Util.Regex.Pattern("[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\\.[A-Za-z0-9-]+)+");
    }
}
