// Stand-in for Mono.Android: Android.Widget.TextView, a view with a text (and the base of buttons and edit fields).
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                RequestLayout();
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(text)));
            }
        }

        public void SetText(int resid) => Text = Context.GetString(resid);

        public string Hint { get; set; }

        public Typeface Typeface { get; private set; }

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        internal override string Label => Text;

        internal override string ScreenText => Text.Length > 0 || Hint == null ? "\"" + Text + "\"" : "hint \"" + Hint + "\"";
    }
}
