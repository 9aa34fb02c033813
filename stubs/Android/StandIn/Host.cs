// Stand-in for the Android system itself (host-only API): settings, the UI thread and the app's start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.OS;

namespace Android.StandIn
{
    public static partial class Host
    {
        /// <summary>Folder that holds the app's data: shared preferences, files, the external storage.</summary>
        public static string DataFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "android-data");

        /// <summary>Whether ConnectivityManager reports a connected (Wi-Fi) network.</summary>
        public static bool NetworkAvailable { get; set; } = true;

        /// <summary>The device's id (Settings.Secure "android_id").</summary>
        public static string DeviceId { get; set; } = "standin0000000001";

        /// <summary>Where the app's HTTP requests (Java.Net.URL) go: this host (default loopback; "host:port" sets the port) keeps the URL's path.</summary>
        public static string HttpHost { get; set; } = "127.0.0.1";

        /// <summary>Folder of the app's Resources (layout, menu, xml, values, raw); default: beside the app assembly.</summary>
        public static string ResourcesFolder { get; set; }

        /// <summary>Where the host writes the screen, dialogs and outside intents.</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        public static Assembly AppAssembly { get; private set; }

        /// <summary>The app's package name: the namespace of its Resource class.</summary>
        public static string PackageName { get; set; } = "app";

        public static Android.App.Application Application { get; private set; }

        /// <summary>The app's label: its main activity's label, as a launcher shows it.</summary>
        public static string Label { get; private set; }

        static readonly List<Exception> crashes = new List<Exception>();

        /// <summary>Exceptions that escaped on the UI thread (Android would stop the app).</summary>
        public static IReadOnlyList<Exception> Crashes { get { lock (crashes) return crashes.ToList(); } }

        static Looper Ui => Looper.MainLooper;

        internal static bool OnUiThread => Ui != null && Ui.IsCurrentThread;

        /// <summary>Starts the UI thread on a thread of its own.</summary>
        public static void StartUiThread()
        {
            if (Ui != null)
            {
                return;
            }
            var looper = new Looper();
            Looper.MainLooper = looper;
            var started = new ManualResetEventSlim();
            var thread = new Thread(() => { looper.Post(started.Set); looper.Loop(Crash); }) { Name = "main", IsBackground = true };
            thread.Start();
            started.Wait();
        }

        /// <summary>Runs the UI thread on the caller's thread until <see cref="Quit"/>; <paramref name="first"/> runs on it first.</summary>
        public static void RunUiThread(Action first)
        {
            var looper = new Looper();
            Looper.MainLooper = looper;
            looper.Post(first);
            looper.Loop(Crash);
        }

        public static void Quit() => Ui?.Quit();

        internal static void Crash(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null)
            {
                e = t.InnerException;
            }
            lock (crashes)
            {
                crashes.Add(e);
            }
            Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION: main");
            Console.Error.WriteLine("E/AndroidRuntime: " + e);
        }

        /// <summary>Queues an action on the UI thread.</summary>
        public static void Post(Action action, long delayMillis = 0) => Ui.Post(action, delayMillis);

        /// <summary>Runs an action on the UI thread and waits until the UI thread is idle; rethrows what crashed meanwhile.</summary>
        public static void Run(Action action, int timeoutMillis = 30000)
        {
            int before = Crashes.Count;
            if (OnUiThread)
            {
                action();
                return;
            }
            Ui.Post(action);
            bool idle = WaitIdle(timeoutMillis);
            var now = Crashes;
            if (now.Count > before)
            {
                throw new InvalidOperationException("The app crashed on the UI thread: " + now[before].Message, now[before]);
            }
            if (!idle)
            {
                throw new TimeoutException("The UI thread is still busy after " + timeoutMillis + " ms");
            }
        }

        public static T Run<T>(Func<T> func, int timeoutMillis = 30000)
        {
            T result = default(T);
            Run(() => { result = func(); }, timeoutMillis);
            return result;
        }

        /// <summary>Waits until the UI thread has nothing due to run.</summary>
        public static bool WaitIdle(int timeoutMillis = 30000)
        {
            if (OnUiThread)
            {
                return true;
            }
            // a message may post the next one: wait until it stays idle for a moment
            bool idle = Ui.WaitIdle(timeoutMillis);
            Thread.Sleep(10);
            return Ui.WaitIdle(timeoutMillis) && idle;
        }

        /// <summary>Lets the app run (background threads, delayed messages) for a while, then waits until the UI thread is idle.</summary>
        public static void Wait(int millis)
        {
            Thread.Sleep(millis);
            WaitIdle();
        }

        /// <summary>Does Android's part at the start: creates the app's [Application] class found in <paramref name="app"/>,
        /// sets Application.Context, calls OnCreate, then starts the MainLauncher activity. Starts the UI thread if none runs.</summary>
        public static void Launch(Assembly app)
        {
            AppAssembly = app;
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.IsClass && t.DeclaringType == null && t.GetNestedTypes().Any(n => n.Name == "Id" || n.Name == "Layout"));
            if (resource != null && resource.Namespace != null)
            {
                PackageName = resource.Namespace;
            }
            ResourcesFolder = ResourcesFolder ?? Path.Combine(Path.GetDirectoryName(app.Location), "Resources");
            ResourceTable.Forget();
            Directory.CreateDirectory(DataFolder);
            // as in Xamarin.Android, System.Environment's Personal folder is the app's files folder (.NET reads it from XDG_DOCUMENTS_DIR)
            System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(DataFolder, "files")).FullName);
            StartUiThread();
            Run(() =>
            {
                var appType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<Android.App.ApplicationAttribute>() != null && typeof(Android.App.Application).IsAssignableFrom(t));
                Application = appType != null ? (Android.App.Application)Create(appType) : new Android.App.Application();
                Android.App.Application.Context = Application;
                Application.OnCreate();
                var main = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
                if (main == null)
                {
                    throw new InvalidOperationException("No [Activity(MainLauncher = true)] class in " + app.GetName().Name);
                }
                Label = ResourceTable.Resolve(main.GetCustomAttribute<Android.App.ActivityAttribute>().Label) ?? main.Name;
                Application.StartActivity(new Android.Content.Intent(Application, main));
            });
        }

        /// <summary>Ends the app, as Android does when the user removes it from the recent apps: destroys its activities
        /// (top first) and services, closes its dialogs, and forgets its toasts, crashes and outside intents, so that
        /// <see cref="Launch"/> can start it again (with other settings). The UI thread keeps running.</summary>
        public static void Stop()
        {
            if (Ui == null)
            {
                return;
            }
            Run(() =>
            {
                Activities.DestroyAll();
                Services.DestroyAll();
                Android.App.Dialog.DismissAll();
            });
            Screen.Clear();
            Activities.Clear();
            SharedPreferences.Forget();
            ResourceTable.Forget();
            lock (crashes)
            {
                crashes.Clear();
            }
            Application = null;
            Android.App.Application.Context = null;
        }

        /// <summary>Creates an Android class as Android would: through its default constructor, else (IntPtr, JniHandleOwnership).</summary>
        internal static object Create(Type type)
        {
            var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (plain != null)
            {
                return plain.Invoke(null);
            }
            var jni = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
            if (jni != null)
            {
                return jni.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer });
            }
            throw new MissingMethodException(type.FullName + " has no constructor Android could call");
        }
    }
}
