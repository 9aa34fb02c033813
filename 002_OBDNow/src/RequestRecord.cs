/*
 * Holds one request entry as a Device2 source plus two text strings, all set together by the
 * constructor and exposed through read-write properties over internal fields.
 */
namespace com.cynotec.OBDNow
{
    internal class RequestRecord
    {
        internal Device2 source;
        internal string firstText;
        internal string secondText;

        public Device2 Source { get { return source; } set { source = value; } }
        public string FirstText { get { return firstText; } set { firstText = value; } }
        public string SecondText { get { return secondText; } set { secondText = value; } }

        internal RequestRecord(Device2 source, string firstText, string secondText)
        {
            this.source = source;
            this.firstText = firstText;
            this.secondText = secondText;
        }
    }
}
