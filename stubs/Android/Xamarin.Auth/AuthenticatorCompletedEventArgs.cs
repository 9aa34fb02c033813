// Stand-in for Xamarin.Auth: the arguments of the Completed event: the account, or none when the sign-in was cancelled.
using System;

namespace Xamarin.Auth
{
    public partial class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        public Account Account { get; }

        public bool IsAuthenticated => Account != null;
    }
}
