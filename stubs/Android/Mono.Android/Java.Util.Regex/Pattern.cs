// Stand-in for Mono.Android: Java.Util.Regex.Pattern and Matcher, a regular expression matched against a whole text.
namespace Java.Util.Regex
{
    public sealed partial class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;

        internal Pattern(string pattern)
        {
            regex = new System.Text.RegularExpressions.Regex(pattern);
        }

        public Matcher Matcher(string input) => new Matcher(regex, input);
    }

    public sealed partial class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;

        internal Matcher(System.Text.RegularExpressions.Regex regex, string input)
        {
            this.regex = regex;
            this.input = input;
        }

        /// <summary>Whether the whole input matches.</summary>
        public bool Matches() => new System.Text.RegularExpressions.Regex("^(?:" + regex + ")$").IsMatch(input ?? "");
    }
}
