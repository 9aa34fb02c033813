// Stand-in for Android Support: the namespace Android.Support.V4.Provider, which the code imports without naming a type of it.
namespace Android.Support.V4.Provider
{
    public partial class DocumentFile
    {
    }
}
