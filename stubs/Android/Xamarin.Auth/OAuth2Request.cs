// Stand-in for Xamarin.Auth: OAuth2Request, a request made with the signed-in account's access token; the stand-in sign-in service answers it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public partial class OAuth2Request
    {
        readonly string method;
        readonly Uri url;
        readonly Account account;

        public OAuth2Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
        {
            this.method = method;
            this.url = url;
            this.account = account;
        }

        public Task<Response> GetResponseAsync()
        {
            account.Properties.TryGetValue("access_token", out string accessToken);
            return Task.Run(() => new Response(Android.StandIn.SignInStandIn.Answer(method, url, accessToken)));
        }
    }
}
