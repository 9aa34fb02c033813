// Stand-in for Microsoft.AppCenter.Crashes: the arguments of the SendingErrorReport event.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public partial class SendingErrorReportEventArgs : EventArgs
    {
        public ErrorReport Report { get; }
    }
}
