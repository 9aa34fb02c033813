// Stand-in for Mono.Android: Android.App.Application; the host creates the app's [Application] class first.
using System;

namespace Android.App
{
    public partial class Application : Android.Content.Context
    {
        /// <summary>The application context: the [Application] instance the host created.</summary>
        public static Android.Content.Context Context { get; set; }

        public Application()
        {
        }

        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public override Android.Content.Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }
    }
}
