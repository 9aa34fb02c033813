// Stand-in for Mono.Android: Android.Text.AfterTextChangedEventArgs and IEditable, what a text field says after its text changed.
using System;

namespace Android.Text
{
    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }

    public partial interface IEditable
    {
    }

    internal sealed class Editable : Java.Lang.Object, IEditable
    {
        readonly string text;

        public Editable(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }
}
