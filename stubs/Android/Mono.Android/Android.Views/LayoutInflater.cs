// Stand-in for Mono.Android: Android.Views.LayoutInflater, builds views from Resources/layout/<name>.xml:
// a tag without a dot is a widget of Android.Widget / Android.Views, a dotted tag names a class (any case).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public partial class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = ResourceTable.LoadXml("layout", resource);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(xml, root);
                return root;
            }
            var view = Build(xml);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        void AddChildren(XElement xml, ViewGroup parent)
        {
            foreach (var e in xml.Elements())
            {
                if (e.Name.LocalName == "include")
                {
                    var included = Inflate(ResourceTable.Id((string)e.Attribute("layout")), parent, false);
                    Apply(included, e);
                    parent.AddView(included);
                }
                else
                {
                    parent.AddView(Build(e));
                }
            }
        }

        View Build(XElement e)
        {
            var type = Types.Find(e.Name.LocalName, typeof(View), "Android.Widget", "Android.Views") ?? (e.HasElements ? typeof(FrameLayout) : typeof(View));
            var view = Types.Create<View>(type, Context, e);
            Apply(view, e);
            if (view is ViewGroup group)
            {
                AddChildren(e, group);
            }
            return view;
        }

        /// <summary>Sets what the XML says of the view: id, size, visibility, text, hint, checked, enabled.</summary>
        static void Apply(View view, XElement e)
        {
            string A(string name) => Types.Attr(e, name);
            if (A("id") != null)
            {
                view.Id = ResourceTable.Id(A("id"));
            }
            if (A("layout_width") != null || A("layout_height") != null)
            {
                view.LayoutParameters = new ViewGroup.LayoutParams(Size(A("layout_width")), Size(A("layout_height")));
            }
            switch (A("visibility"))
            {
                case "invisible":
                    view.Visibility = ViewStates.Invisible;
                    break;
                case "gone":
                    view.Visibility = ViewStates.Gone;
                    break;
            }
            if (A("enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is TextView text)
            {
                if (A("text") != null)
                {
                    text.Text = ResourceTable.Resolve(A("text"));
                }
                if (A("hint") != null)
                {
                    text.Hint = ResourceTable.Resolve(A("hint"));
                }
            }
            if (view is CompoundButton button && A("checked") == "true")
            {
                button.Checked = true;
            }
        }

        static int Size(string value)
        {
            if (value == null || value == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            var number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            return number.Length > 0 ? (int)(double.Parse(number, System.Globalization.CultureInfo.InvariantCulture) * (value.EndsWith("px") ? 1 : 3)) : ViewGroup.LayoutParams.WrapContent;
        }
    }
}
