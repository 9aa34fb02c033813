// Stand-in for Mono.Android: Android.App.Service, a background component the host creates, starts and binds.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public abstract partial class Service : Context
    {
        public override Context ApplicationContext => Application.Context;

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public abstract IBinder OnBind(Intent intent);

        public virtual bool OnUnbind(Intent intent) => false;

        public virtual void OnRebind(Intent intent)
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
