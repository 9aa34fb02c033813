// Stand-in for Mono.Android: Android.Resource, the ids of Android's own resources (android.R) that the code names.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Attribute
        {
            public const int ListDivider = 0x01010001;
        }

        public sealed partial class Id
        {
            public const int Home = 0x01020001;
            public const int List = 0x01020002;
        }

        public sealed partial class String
        {
            public const int Cancel = 0x01040001;
            public const int Ok = 0x01040002;
        }
    }
}
