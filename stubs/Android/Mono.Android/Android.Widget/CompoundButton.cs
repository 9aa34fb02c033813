// Stand-in for Mono.Android: Android.Widget.CompoundButton, CheckBox, RadioButton: buttons with a checked state that a tap toggles.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract partial class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual bool Checked { get; set; }

        public override bool PerformClick()
        {
            Checked = this is RadioButton || !Checked;
            base.PerformClick();
            return true;
        }

        internal override string ScreenText => (Checked ? "[x] " : "[ ] ") + base.ScreenText;
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
