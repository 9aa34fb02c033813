// Stand-in for Android Support v7: Android.Support.V7.Preferences.PreferenceManager, the preference screen of a
// PreferenceFragmentCompat built from Resources/xml/<name>.xml, over the app's default shared preferences.
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;

namespace Android.Support.V7.Preferences
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        readonly Context context;

        internal PreferenceManager(Context context)
        {
            this.context = context;
        }

        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => StandIn.SharedPreferences.Default;

        public ISharedPreferences SharedPreferences => StandIn.SharedPreferences.Default;

        public PreferenceScreen PreferenceScreen { get; internal set; }

        public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);

        /// <summary>Builds the preferences an XML file describes (tags: PreferenceScreen, PreferenceCategory, ListPreference,
        /// Preference, or a class's full name), with their key, title, summary, entries, entry values and default value.</summary>
        internal PreferenceScreen Inflate(int xmlId)
        {
            var root = ResourceTable.LoadXml("xml", xmlId);
            var screen = (PreferenceScreen)Build(root);
            screen.AttachedToHierarchy(this);
            return screen;
        }

        Preference Build(XElement e)
        {
            var type = Types.Find(e.Name.LocalName, typeof(Preference), "Android.Support.V7.Preferences");
            if (type == null)
            {
                throw new System.InvalidOperationException("Error inflating preference class " + e.Name.LocalName);
            }
            var p = Types.Create<Preference>(type, context, e);
            p.Key = Types.Attr(e, "key") ?? p.Key;
            p.Title = ResourceTable.Resolve(Types.Attr(e, "title")) ?? p.Title;
            p.Summary = ResourceTable.Resolve(Types.Attr(e, "summary")) ?? p.Summary;
            if (Types.Attr(e, "enabled") == "false")
            {
                p.Enabled = false;
            }
            if (p is ListPreference list)
            {
                if (Types.Attr(e, "entries") != null)
                {
                    list.SetEntries(ResourceTable.ResolveArray(Types.Attr(e, "entries")));
                }
                if (Types.Attr(e, "entryValues") != null)
                {
                    list.SetEntryValues(ResourceTable.ResolveArray(Types.Attr(e, "entryValues")));
                }
            }
            if (Types.Attr(e, "defaultValue") != null)
            {
                p.DefaultValue = p.ReadDefaultValue(ResourceTable.Resolve(Types.Attr(e, "defaultValue")));
            }
            if (p is PreferenceGroup group)
            {
                foreach (var child in e.Elements())
                {
                    group.Add(Build(child));
                }
            }
            return p;
        }
    }
}
