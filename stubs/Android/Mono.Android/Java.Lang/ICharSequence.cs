// Stand-in for Mono.Android: Java.Lang.ICharSequence and Java.Lang.String, a text handed to Android.
namespace Java.Lang
{
    public partial interface ICharSequence
    {
    }

    public sealed partial class String : Object, ICharSequence
    {
        readonly string text;

        public String(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }
}
