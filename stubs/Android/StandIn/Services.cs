// Stand-in for Android's service manager (host-only): creates [Service] classes, starts and binds them, and tells the
// bound clients on the UI thread (OnBind -> IServiceConnection.OnServiceConnected), as Android does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.StandIn
{
    public static class Services
    {
        sealed class Record
        {
            public Service Service;
            public bool Started;
            public IBinder Binder;
            public bool Unbound;
            public readonly List<IServiceConnection> Clients = new List<IServiceConnection>();
            public int StartId;
        }

        static readonly Dictionary<Type, Record> running = new Dictionary<Type, Record>();

        /// <summary>The running instance of a service class, or null.</summary>
        public static Service Find(Type type)
        {
            lock (running)
            {
                return running.TryGetValue(type, out var r) ? r.Service : null;
            }
        }

        static Record Create(Type type)
        {
            // called on the UI thread
            Record r;
            lock (running)
            {
                if (running.TryGetValue(type, out r))
                {
                    return r;
                }
                r = new Record { Service = (Service)Host.Create(type) };
                running[type] = r;
            }
            r.Service.OnCreate();
            return r;
        }

        static ComponentName Name(Type type) => new ComponentName(Host.PackageName, type.FullName);

        internal static ComponentName Start(Intent intent)
        {
            var type = Check(intent);
            Host.Post(() =>
            {
                var r = Create(type);
                r.Started = true;
                r.Service.OnStartCommand(intent, 0, ++r.StartId);
            });
            return Name(type);
        }

        internal static bool Stop(Intent intent)
        {
            var type = Check(intent);
            bool was;
            lock (running)
            {
                was = running.TryGetValue(type, out var r) && r.Started;
            }
            Host.Post(() =>
            {
                lock (running)
                {
                    if (!running.TryGetValue(type, out var r))
                    {
                        return;
                    }
                    r.Started = false;
                }
                DestroyIfUnused(type);
            });
            return was;
        }

        internal static bool Bind(Intent intent, IServiceConnection conn, Bind flags)
        {
            var type = Check(intent);
            Host.Post(() =>
            {
                Record r;
                lock (running)
                {
                    running.TryGetValue(type, out r);
                }
                if (r == null)
                {
                    if ((flags & Android.Content.Bind.AutoCreate) == 0)
                    {
                        return;
                    }
                    r = Create(type);
                }
                if (r.Binder == null)
                {
                    r.Binder = r.Service.OnBind(intent);
                }
                else if (r.Unbound && r.Clients.Count == 0)
                {
                    r.Service.OnRebind(intent);
                    r.Unbound = false;
                }
                r.Clients.Add(conn);
                conn.OnServiceConnected(Name(type), r.Binder);
            });
            return true;
        }

        internal static void Unbind(IServiceConnection conn)
        {
            Host.Post(() =>
            {
                Record r;
                Type type;
                lock (running)
                {
                    var e = running.FirstOrDefault(p => p.Value.Clients.Contains(conn));
                    r = e.Value;
                    type = e.Key;
                }
                if (r == null)
                {
                    return;
                }
                r.Clients.Remove(conn);
                if (r.Clients.Count == 0)
                {
                    r.Unbound = r.Service.OnUnbind(new Intent(Application.Context, type));
                    DestroyIfUnused(type);
                }
            });
        }

        internal static void DestroyAll()
        {
            List<Record> all;
            lock (running)
            {
                all = running.Values.ToList();
                running.Clear();
            }
            foreach (var r in all)
            {
                r.Service.OnDestroy();
            }
        }

        static void DestroyIfUnused(Type type)
        {
            Record r;
            lock (running)
            {
                if (!running.TryGetValue(type, out r) || r.Started || r.Clients.Count > 0)
                {
                    return;
                }
                running.Remove(type);
            }
            r.Service.OnDestroy();
        }

        static Type Check(Intent intent)
        {
            if (intent.Component == null || !typeof(Service).IsAssignableFrom(intent.Component))
            {
                throw new InvalidOperationException("Not a service intent: " + intent);
            }
            return intent.Component;
        }
    }
}
