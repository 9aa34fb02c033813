// Stand-in for Xamarin.Auth: Account, the signed-in user's name and the token properties the sign-in service returned.
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public partial class Account
    {
        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = new Dictionary<string, string>(properties);
        }

        public string Username { get; }

        public Dictionary<string, string> Properties { get; }
    }
}
