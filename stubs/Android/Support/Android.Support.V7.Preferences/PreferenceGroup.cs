// Stand-in for Android Support v7: PreferenceGroup, PreferenceScreen and PreferenceCategory, preferences holding others.
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Android.Support.V7.Preferences
{
    public abstract partial class PreferenceGroup : Preference
    {
        internal readonly List<Preference> Children = new List<Preference>();

        protected PreferenceGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal void Add(Preference preference)
        {
            Children.Add(preference);
            preference.Parent = this;
            if (PreferenceManager != null)
            {
                preference.AttachedToHierarchy(PreferenceManager);
            }
        }

        internal override void AttachedToHierarchy(PreferenceManager manager)
        {
            base.AttachedToHierarchy(manager);
            foreach (var child in Children)
            {
                child.AttachedToHierarchy(manager);
            }
        }

        public Preference FindPreference(string key)
        {
            if (Key == key)
            {
                return this;
            }
            foreach (var child in Children)
            {
                var found = child is PreferenceGroup g ? g.FindPreference(key) : child.Key == key ? child : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public sealed partial class PreferenceScreen : PreferenceGroup
    {
        public PreferenceScreen(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class PreferenceCategory : PreferenceGroup
    {
        public PreferenceCategory(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
