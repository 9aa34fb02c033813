// Stand-in for Mono.Android: Java.Lang.Object, the base of every Android class.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public IntPtr Handle => IntPtr.Zero;

        public virtual void Dispose()
        {
        }
    }
}
