// Stand-in for Mono.Android: Android.OS.ParcelUuid, a UUID as a Bluetooth device lists its services.
namespace Android.OS
{
    public sealed partial class ParcelUuid : Java.Lang.Object, IParcelable
    {
        public ParcelUuid(Java.Util.UUID uuid)
        {
            Uuid = uuid;
        }

        public Java.Util.UUID Uuid { get; }

        public override string ToString() => Uuid?.ToString();
    }
}
