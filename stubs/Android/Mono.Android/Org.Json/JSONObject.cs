// Stand-in for Mono.Android: the namespace Org.Json, which the code imports without naming a type of it.
namespace Org.Json
{
    public partial class JSONObject : Java.Lang.Object
    {
    }
}
