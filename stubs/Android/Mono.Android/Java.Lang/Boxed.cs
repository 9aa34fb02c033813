// Stand-in for Mono.Android: a number handed over as a Java.Lang.Object (what Xamarin's explicit conversions unwrap).
using System;

namespace Java.Lang
{
    internal sealed class Boxed : Object
    {
        internal Boxed(object value)
        {
            Value = value;
        }

        internal object Value { get; }

        public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public partial class Object
    {
        public static explicit operator float(Object value) => value is Boxed b ? Convert.ToSingle(b.Value) : throw new InvalidCastException("Unable to convert " + value?.GetType().FullName + " to float");
    }
}
