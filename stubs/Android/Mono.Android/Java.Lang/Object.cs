// Stand-in for Mono.Android: Java.Lang.Object, the base of every Android class (with Xamarin's string conversions).
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable, Android.Runtime.IJavaObject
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

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static explicit operator string(Object value)
        {
            if (value == null)
            {
                return null;
            }
            if (value is String s)
            {
                return s.ToString();
            }
            throw new InvalidCastException("Unable to convert instance of type '" + value.GetType().FullName + "' to type 'java.lang.String'.");
        }
    }
}
