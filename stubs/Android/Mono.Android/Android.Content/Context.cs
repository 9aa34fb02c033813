// Stand-in for Mono.Android: Android.Content.Context, the app's handle on the host.
using Android.Content.PM;
using Android.Content.Res;
using Android.StandIn;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string BluetoothService = "bluetooth";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual Resources Resources => Resources.Shared;

        public virtual string PackageName => Host.PackageName;

        public virtual PackageManager PackageManager => new PackageManager();

        public virtual Android.Content.Res.AssetManager Assets => new Android.Content.Res.AssetManager();

        public virtual ContentResolver ContentResolver => new ContentResolver();

        public virtual Resources.Theme Theme => new Resources.Theme();

        public string GetString(int resId) => Resources.GetString(resId);


        public int GetColor(int id) => Resources.GetColor(id);

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(new string[attrs.Length]);

        /// <summary>"connectivity" and "bluetooth" are the services the code asks for.</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case "connectivity":
                    return new Android.Net.ConnectivityManager();
                case BluetoothService:
                    return new Android.Bluetooth.BluetoothManager();
            }
            return null;
        }

        public virtual void StartActivity(Intent intent) => Activities.Start(this, intent, -1);

        public virtual ComponentName StartService(Intent service) => Services.Start(service);

        public virtual bool StopService(Intent name) => Services.Stop(name);

        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => Services.Bind(service, conn, flags);

        public virtual void UnbindService(IServiceConnection conn) => Services.Unbind(conn);
    }
}
