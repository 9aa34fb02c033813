// Stand-in for the user's answers to Android's permission requests (host-only API): every permission is granted unless
// it is named here, in which case it stays denied and a request for it is refused.
using System.Collections.Generic;
using Android.Content.PM;

namespace Android.StandIn
{
    public static partial class Permissions
    {
        static readonly HashSet<string> denied = new HashSet<string>();

        /// <summary>Denies a permission (e.g. "android.permission.WRITE_EXTERNAL_STORAGE"), or grants it again.</summary>
        public static void Deny(string permission, bool deny = true)
        {
            lock (denied)
            {
                if (deny)
                {
                    denied.Add(permission);
                }
                else
                {
                    denied.Remove(permission);
                }
            }
        }

        /// <summary>What Android answers for a permission now.</summary>
        internal static Permission Check(string permission)
        {
            lock (denied)
            {
                return denied.Contains(permission) ? Permission.Denied : Permission.Granted;
            }
        }
    }
}
