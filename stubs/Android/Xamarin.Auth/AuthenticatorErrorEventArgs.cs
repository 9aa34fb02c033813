// Stand-in for Xamarin.Auth: the arguments of the Error event.
using System;

namespace Xamarin.Auth
{
    public partial class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
