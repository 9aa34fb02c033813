// Stand-in for Microsoft.AppCenter.Crashes: the arguments of the SentErrorReport event.
using System;

namespace Microsoft.AppCenter.Crashes
{
    public partial class SentErrorReportEventArgs : EventArgs
    {
    }
}
