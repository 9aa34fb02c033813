// Stand-in for Mono.Android: the namespace Android.Views.InputMethods, which the code imports without naming a type of it.
namespace Android.Views.InputMethods
{
    public partial class InputMethodManager
    {
    }
}
