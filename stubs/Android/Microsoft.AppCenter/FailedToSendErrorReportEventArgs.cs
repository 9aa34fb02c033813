// Stand-in for Microsoft.AppCenter.Crashes: the arguments of the FailedToSendErrorReport event.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public partial class FailedToSendErrorReportEventArgs : EventArgs
    {
    }
}
