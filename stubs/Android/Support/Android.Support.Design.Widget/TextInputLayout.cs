// Stand-in for Android Support Design: Android.Support.Design.Widget.TextInputLayout, an edit field with a hint and an error.
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public partial class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The edit field inside the layout.</summary>
        public EditText EditText => Find(this);

        static EditText Find(ViewGroup group)
        {
            foreach (var child in group.Children)
            {
                var found = child as EditText ?? (child is ViewGroup g ? Find(g) : null);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public string Hint { get; set; }

        public string Error { get; set; }

        internal override string ScreenText => (Hint != null ? "hint \"" + Hint + "\"" : "") + (string.IsNullOrEmpty(Error) ? "" : " error \"" + Error + "\"");
    }
}
