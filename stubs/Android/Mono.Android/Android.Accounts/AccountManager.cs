// Stand-in for Mono.Android: the namespace Android.Accounts, which the code imports without naming a type of it.
namespace Android.Accounts
{
    public partial class AccountManager
    {
    }
}
