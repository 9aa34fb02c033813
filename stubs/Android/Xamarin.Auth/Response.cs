// Stand-in for Xamarin.Auth: Response, the answer to an OAuth2Request.
using System.Threading.Tasks;

namespace Xamarin.Auth
{
    public partial class Response
    {
        readonly string text;

        internal Response(string text)
        {
            this.text = text;
        }

        public Task<string> GetResponseTextAsync()
        {
            return Task.FromResult(text);
        }
    }
}
