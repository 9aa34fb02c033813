// Stand-in for Xamarin.Auth: the sign-in service behind it (the Google sign-in page, token endpoint and user-info API), in process:
// it signs in the account named in its setting, answers the user-info request for it, and is cancelled when none is set. No network.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Android.StandIn
{
    public static partial class SignInStandIn
    {
        /// <summary>E-mail of the account that signs in (default: the environment variable OBDNOW_SIGNIN_EMAIL); none: the sign-in is cancelled.</summary>
        public static string Email { get; set; } = System.Environment.GetEnvironmentVariable("OBDNOW_SIGNIN_EMAIL");

        /// <summary>Full name of that account, given name first (default: the environment variable OBDNOW_SIGNIN_NAME).</summary>
        public static string Name { get; set; } = System.Environment.GetEnvironmentVariable("OBDNOW_SIGNIN_NAME");

        sealed record User(string Email, string Name);

        static readonly object gate = new object();
        static readonly Dictionary<string, (string ClientId, User User)> codes = new Dictionary<string, (string, User)>();
        static readonly Dictionary<string, User> tokens = new Dictionary<string, User>();

        /// <summary>The sign-in page at <paramref name="authorizeUrl"/>: the address it redirects to with a one-time code, or null when no account is set (the user closes the page).</summary>
        internal static Uri Authorize(Uri authorizeUrl)
        {
            var query = System.Web.HttpUtility.ParseQueryString(authorizeUrl.Query);
            Android.Util.Log.Info("SignIn", "sign-in page " + authorizeUrl.GetLeftPart(UriPartial.Path) + (string.IsNullOrEmpty(Email) ? ": no account set, closed" : ": " + Email));
            if (string.IsNullOrEmpty(Email))
            {
                return null;
            }
            string code = NewSecret();
            lock (gate)
            {
                codes[code] = (query["client_id"], new User(Email, Name));
            }
            return new Uri(query["redirect_uri"] + "?state=" + Uri.EscapeDataString(query["state"] ?? string.Empty) + "&code=" + code);
        }

        /// <summary>The token endpoint: a code it issued to that client, once, for an access token; null for any other code.</summary>
        internal static Dictionary<string, string> ExchangeCode(Uri accessTokenUrl, string clientId, string code)
        {
            Android.Util.Log.Info("SignIn", "token request " + accessTokenUrl);
            lock (gate)
            {
                if (code == null || !codes.Remove(code, out var issued) || issued.ClientId != clientId)
                {
                    return null;
                }
                string accessToken = NewSecret();
                tokens[accessToken] = issued.User;
                return new Dictionary<string, string> { { "access_token", accessToken }, { "token_type", "Bearer" }, { "expires_in", "3600" } };
            }
        }

        /// <summary>The user-info API: the JSON of the account the access token belongs to, else an error.</summary>
        internal static string Answer(string method, Uri url, string accessToken)
        {
            Android.Util.Log.Info("SignIn", method + " " + url);
            User user = null;
            lock (gate)
            {
                if (accessToken != null)
                {
                    tokens.TryGetValue(accessToken, out user);
                }
            }
            if (user == null)
            {
                return JsonSerializer.Serialize(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "code", 401 }, { "message", "Invalid Credentials" } } } });
            }
            string name = string.IsNullOrWhiteSpace(user.Name) ? user.Email.Split('@')[0] : user.Name.Trim();
            int space = name.IndexOf(' ');
            var info = new Dictionary<string, object>
            {
                { "id", BitConverter.ToUInt64(SHA256.HashData(Encoding.UTF8.GetBytes(user.Email.ToLowerInvariant())), 0).ToString() },
                { "email", user.Email },
                { "verified_email", true },
                { "name", name },
                { "given_name", space < 0 ? name : name.Substring(0, space) },
                { "family_name", space < 0 ? string.Empty : name.Substring(space + 1) },
            };
            return JsonSerializer.Serialize(info);
        }

        static string NewSecret()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }
    }
}
