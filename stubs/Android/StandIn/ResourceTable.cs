// Stand-in for Android's resource table (host-only API): R ids by name through the app's Resource class,
// and the values (strings, arrays, colours, dimensions) of Resources/values/*.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.StandIn
{
    public static class ResourceTable
    {
        /// <summary>The namespace of Android's own attributes in layout, menu and preference XML.</summary>
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly object gate = new object();
        static Dictionary<int, List<(string Kind, string Name)>> byId;
        static Dictionary<(string Kind, string Name), int> byName;
        static Dictionary<(string Kind, string Name), XElement> values;
        static int nextId = 0x7e000000;

        // nested class of R -> kind written in XML references (@kind/name)
        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            ["Id"] = "id", ["Layout"] = "layout", ["Menu"] = "menu", ["String"] = "string", ["Xml"] = "xml", ["Raw"] = "raw",
            ["Color"] = "color", ["Array"] = "array", ["Drawable"] = "drawable", ["Style"] = "style", ["Attribute"] = "attr",
            ["Animation"] = "anim", ["Animator"] = "animator", ["Dimension"] = "dimen", ["Integer"] = "integer",
            ["Boolean"] = "bool", ["Mipmap"] = "mipmap", ["Interpolator"] = "interpolator", ["Plurals"] = "plurals",
        };

        /// <summary>Forgets what was read (the next use reads the app's Resource class and values again).</summary>
        internal static void Forget()
        {
            lock (gate)
            {
                byId = null;
            }
        }

        static void Load()
        {
            lock (gate)
            {
                if (byId != null)
                {
                    return;
                }
                var ids = new Dictionary<int, List<(string, string)>>();
                var names = new Dictionary<(string, string), int>();
                var classes = new List<Type> { typeof(Android.Resource) };
                if (Host.AppAssembly != null)
                {
                    classes.AddRange(Host.AppAssembly.GetTypes().Where(t => t.Name == "Resource" && t.DeclaringType == null));
                }
                foreach (var r in classes)
                {
                    string prefix = r == typeof(Android.Resource) ? "android:" : "";
                    foreach (var nested in r.GetNestedTypes())
                    {
                        if (!kinds.TryGetValue(nested.Name, out string kind))
                        {
                            continue;
                        }
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        {
                            int value = (int)f.GetValue(null);
                            // android.R names start in lower case: Android.Resource.Id.Home is @android:id/home
                            string name = prefix == "" ? f.Name : prefix + char.ToLowerInvariant(f.Name[0]) + f.Name.Substring(1);
                            names[(kind, name)] = value;
                            if (!ids.TryGetValue(value, out var list))
                            {
                                ids[value] = list = new List<(string, string)>();
                            }
                            list.Add((kind, name));
                        }
                    }
                }
                byId = ids;
                byName = names;
                values = new Dictionary<(string, string), XElement>
                {
                    [("string", "android:ok")] = new XElement("string", "OK"),
                    [("string", "android:cancel")] = new XElement("string", "Cancel"),
                };
                string folder = Path.Combine(Host.ResourcesFolder ?? "Resources", "values");
                if (Directory.Exists(folder))
                {
                    foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        foreach (var e in XDocument.Load(file).Root.Elements())
                        {
                            string kind = e.Name.LocalName;
                            kind = kind == "string-array" || kind == "integer-array" ? "array" : kind == "item" ? (string)e.Attribute("type") : kind;
                            string name = (string)e.Attribute("name");
                            if (kind != null && name != null)
                            {
                                values[(kind, name)] = e;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>The id of a resource by kind ("id", "layout", "string"...) and name; "android:name" for Android's own.
        /// An id ("@+id/name") the Resource class lacks gets a new number when <paramref name="create"/> is set; else 0.</summary>
        public static int Id(string kind, string name, bool create = false)
        {
            Load();
            lock (gate)
            {
                if (byName.TryGetValue((kind, name), out int id))
                {
                    return id;
                }
                if (!create)
                {
                    return 0;
                }
                id = nextId++;
                byName[(kind, name)] = id;
                byId[id] = new List<(string, string)> { (kind, name) };
                return id;
            }
        }

        /// <summary>The id named by a reference such as "@id/x", "@+id/x", "@string/x", "@android:id/list".</summary>
        public static int Id(string reference)
        {
            var r = Split(reference);
            return r.Kind == null ? 0 : Id(r.Kind, r.Name, reference.StartsWith("@+"));
        }

        static (string Kind, string Name) Split(string reference)
        {
            if (reference == null || !reference.StartsWith("@") || !reference.Contains('/'))
            {
                return (null, null);
            }
            string body = reference.TrimStart('@', '+');
            string pkg = "";
            if (body.StartsWith("android:"))
            {
                pkg = "android:";
                body = body.Substring(8);
            }
            int slash = body.IndexOf('/');
            return (body.Substring(0, slash), pkg + body.Substring(slash + 1));
        }

        /// <summary>The name of an id (of the given kind when it stands in several); null when unknown.</summary>
        public static string Name(int id, string kind = null)
        {
            Load();
            lock (gate)
            {
                if (!byId.TryGetValue(id, out var list))
                {
                    return null;
                }
                return (list.FirstOrDefault(e => kind == null || e.Kind == kind).Name) ?? list[0].Name;
            }
        }

        /// <summary>The file of a resource: Resources/&lt;folder&gt;/&lt;name&gt;.xml (or any extension for raw).</summary>
        public static string FileOf(string folder, int id)
        {
            string name = Name(id, folder == "xml" ? "xml" : folder);
            if (name == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            }
            string dir = Path.Combine(Host.ResourcesFolder ?? "Resources", folder);
            string path = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
            if (path == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Resources/" + folder + "/" + name + " is missing");
            }
            return path;
        }

        public static XElement LoadXml(string folder, int id) => XDocument.Load(FileOf(folder, id)).Root;

        static XElement Value(int id, params string[] kindsWanted)
        {
            Load();
            lock (gate)
            {
                if (byId.TryGetValue(id, out var list))
                {
                    foreach (var (kind, name) in list)
                    {
                        if (values.TryGetValue((kind, name), out var e))
                        {
                            return e;
                        }
                    }
                }
            }
            throw new Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x") + " (" + (Name(id) ?? "no name") + ") has no value in Resources/values");
        }

        /// <summary>The text of a string resource (or any value resource as text).</summary>
        public static string GetString(int id) => Resolve(Unescape(Value(id).Value));

        public static string[] GetStringArray(int id) => Value(id).Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray();

        public static int GetColor(int id) => ParseColor(Resolve(Value(id).Value.Trim()));

        public static float GetDimension(int id)
        {
            string v = Resolve(Value(id).Value.Trim());
            string number = new string(v.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return float.Parse(number, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Turns a value as written in XML into its text: "@string/x" (and other value references) to their values.</summary>
        public static string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@") || !value.Contains('/'))
            {
                return value;
            }
            var r = Split(value);
            int id = Id(r.Kind, r.Name);
            if (id == 0)
            {
                Load();
                lock (gate)
                {
                    return values.TryGetValue((r.Kind, r.Name), out var e) ? Resolve(Unescape(e.Value)) : value;
                }
            }
            return r.Kind == "string" || r.Kind == "color" || r.Kind == "dimen" || r.Kind == "integer" || r.Kind == "bool" ? GetString(id) : value;
        }

        /// <summary>A list of texts named by "@array/x" (or the id of one).</summary>
        public static string[] ResolveArray(string value)
        {
            var r = Split(value);
            if (r.Kind == null)
            {
                return null;
            }
            int id = Id(r.Kind, r.Name);
            if (id != 0)
            {
                return GetStringArray(id);
            }
            Load();
            lock (gate)
            {
                return values.TryGetValue((r.Kind, r.Name), out var e) ? e.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray() : null;
            }
        }

        public static int ParseColor(string text)
        {
            string hex = text.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            uint v = Convert.ToUInt32(hex, 16);
            return (int)(hex.Length == 6 ? 0xff000000 | v : v);
        }

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
            {
                s = s.Substring(1, s.Length - 2);
            }
            return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }
    }
}
