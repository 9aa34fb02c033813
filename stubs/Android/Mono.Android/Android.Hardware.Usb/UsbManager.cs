// Stand-in for Mono.Android: the namespace Android.Hardware.Usb, which the code imports without naming a type of it.
namespace Android.Hardware.Usb
{
    public partial class UsbManager
    {
    }
}
