// Stand-in for PCLCrypto: its resource ids (Resource.String), which the app's designer assigns in UpdateIdValues().
namespace PCLCrypto
{
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
