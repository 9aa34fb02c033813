// Stand-in for Mono.Android: Java.IO.IOException, an input/output failure reported by Android.
using System;

namespace Java.IO
{
    public partial class IOException : Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }
}
