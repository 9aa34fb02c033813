// Stand-in for Android's shared preferences (host-only): a named store kept in DataFolder/shared_prefs/<name>.xml in
// Android's format; one instance per name, as Android caches them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;

namespace Android.StandIn
{
    public sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();

        readonly string file;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        SharedPreferences(string file)
        {
            this.file = file;
            if (File.Exists(file))
            {
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    string name = (string)e.Attribute("name");
                    switch (e.Name.LocalName)
                    {
                        case "string":
                            values[name] = e.Value;
                            break;
                        case "boolean":
                            values[name] = (bool)e.Attribute("value");
                            break;
                        case "int":
                            values[name] = (int)e.Attribute("value");
                            break;
                    }
                }
            }
        }

        /// <summary>The store of that name (the default one is "&lt;package&gt;_preferences").</summary>
        public static SharedPreferences Get(string name)
        {
            lock (open)
            {
                string file = Path.Combine(Host.DataFolder, "shared_prefs", name + ".xml");
                if (!open.TryGetValue(file, out var prefs))
                {
                    open[file] = prefs = new SharedPreferences(file);
                }
                return prefs;
            }
        }

        /// <summary>Forgets the open stores (they are read again from the data folder).</summary>
        internal static void Forget()
        {
            lock (open)
            {
                open.Clear();
            }
        }

        public static SharedPreferences Default => Get(Host.PackageName + "_preferences");

        public bool Contains(string key)
        {
            lock (values)
            {
                return values.ContainsKey(key);
            }
        }

        T Read<T>(string key, T defValue)
        {
            lock (values)
            {
                if (key == null || !values.TryGetValue(key, out object v))
                {
                    return defValue;
                }
                if (v is T t)
                {
                    return t;
                }
                throw new InvalidCastException(v.GetType().Name + " cannot be cast to " + typeof(T).Name + " (preference " + key + ")");
            }
        }

        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);

        public int GetInt(string key, int defValue) => Read(key, defValue);

        public string GetString(string key, string defValue) => Read(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        void Write()
        {
            var root = new XElement("map", values.OrderBy(v => v.Key, StringComparer.Ordinal).Select(v =>
                v.Value is string s ? new XElement("string", new XAttribute("name", v.Key), s)
                : new XElement(v.Value is bool ? "boolean" : "int", new XAttribute("name", v.Key), new XAttribute("value", v.Value is bool b ? (b ? "true" : "false") : v.Value.ToString()))));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(file);
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences prefs)
            {
                this.prefs = prefs;
            }

            ISharedPreferencesEditor Put(string key, object value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public bool Commit()
            {
                lock (prefs.values)
                {
                    foreach (var c in changes)
                    {
                        if (c.Value == null)
                        {
                            prefs.values.Remove(c.Key);
                        }
                        else
                        {
                            prefs.values[c.Key] = c.Value;
                        }
                    }
                    prefs.Write();
                }
                return true;
            }
        }
    }
}
