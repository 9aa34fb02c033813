// Stand-in for Mono.Android: the namespace Android.Net.Http, which the code imports without naming a type of it.
namespace Android.Net.Http
{
    public partial class SslError
    {
    }
}
