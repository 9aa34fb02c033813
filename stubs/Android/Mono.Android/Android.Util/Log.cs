// Stand-in for Mono.Android: Android.Util.Log writes each line to the output, as logcat would show it.
using System;

namespace Android.Util
{
    public static partial class Log
    {
        public static bool Quiet;

        static int Write(string level, string tag, string msg)
        {
            if (!Quiet)
            {
                Console.Error.WriteLine("{0}/{1}: {2}", level, tag, msg);
            }
            return 0;
        }

        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Verbose(string tag, string format, params object[] args) => Write("V", tag, string.Format(format, args));
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Debug(string tag, string format, params object[] args) => Write("D", tag, string.Format(format, args));
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Info(string tag, string format, params object[] args) => Write("I", tag, string.Format(format, args));
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Warn(string tag, string format, params object[] args) => Write("W", tag, string.Format(format, args));
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));
    }
}
