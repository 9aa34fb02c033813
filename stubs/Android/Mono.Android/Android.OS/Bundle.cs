// Stand-in for Mono.Android: Android.OS.Bundle, a map of named values (saved state, arguments, intent extras).
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public sealed partial class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public Bundle()
        {
        }

        internal void Put(string key, object value) => map[key] = value;

        internal object Get(string key) => map.TryGetValue(key, out object v) ? v : null;

        T Get<T>(string key, T defaultValue) => map.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        internal int Size() => map.Count;

        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutString(string key, string value) => map[key] = value;

        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public override string ToString() => string.Join(", ", map.Select(e => e.Key + "=" + (e.Value is string[] a ? "[" + string.Join(", ", a) + "]" : e.Value)));
    }
}
