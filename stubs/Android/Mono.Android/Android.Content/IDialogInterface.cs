// Stand-in for Mono.Android: Android.Content.IDialogInterface and DialogClickEventArgs, a dialog and a press of its buttons.
using System;

namespace Android.Content
{
    public partial interface IDialogInterface
    {
        void Dismiss();

        void Cancel();
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
