// Stand-in for Xamarin.Auth: OAuth2Authenticator, the OAuth 2 authorization-code sign-in: the sign-in page's address, and the redirect back to the app turned into an Account.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public partial class OAuth2Authenticator : WebAuthenticator
    {
        readonly string clientId;
        readonly string scope;
        readonly Uri authorizeUrl;
        readonly Uri redirectUrl;
        readonly Uri accessTokenUrl;
        readonly Func<IDictionary<string, string>, Task<string>> getUsernameAsync;
        readonly string requestState = Guid.NewGuid().ToString("N");

        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, Func<IDictionary<string, string>, Task<string>> getUsernameAsync = null, bool isUsingNativeUI = false)
        {
            this.clientId = clientId;
            this.scope = scope;
            this.authorizeUrl = authorizeUrl;
            this.redirectUrl = redirectUrl;
            this.accessTokenUrl = accessTokenUrl;
            this.getUsernameAsync = getUsernameAsync;
        }

        /// <summary>The sign-in page the browser opens.</summary>
        internal Uri InitialUrl => new Uri(authorizeUrl.AbsoluteUri + (authorizeUrl.Query.Length > 0 ? "&" : "?")
            + "client_id=" + Uri.EscapeDataString(clientId ?? string.Empty)
            + "&redirect_uri=" + Uri.EscapeDataString(redirectUrl.OriginalString)
            + "&response_type=code"
            + "&scope=" + Uri.EscapeDataString(scope ?? string.Empty)
            + "&state=" + requestState);

        public override async void OnPageLoading(Uri url)
        {
            if (url.GetLeftPart(UriPartial.Path) != redirectUrl.GetLeftPart(UriPartial.Path))
            {
                return;
            }
            var query = System.Web.HttpUtility.ParseQueryString(url.Query);
            if (query["error"] != null)
            {
                OnError(query["error"]);
                return;
            }
            if (query["state"] != requestState)
            {
                OnError("the redirect's state is not the one sent");
                return;
            }
            Dictionary<string, string> tokens = Android.StandIn.SignInStandIn.ExchangeCode(accessTokenUrl, clientId, query["code"]);
            if (tokens == null)
            {
                OnError("the authorization code was refused");
                return;
            }
            string username = getUsernameAsync == null ? string.Empty : await getUsernameAsync(tokens);
            OnSucceeded(new Account(username, tokens));
        }
    }
}
