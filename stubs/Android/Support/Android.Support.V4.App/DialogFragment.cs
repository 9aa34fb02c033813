// Stand-in for Android Support v4: Android.Support.V4.App.DialogFragment, a fragment shown as a dialog.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class DialogFragment : Fragment
    {
        bool dismissed;

        bool cancelable = true;

        public bool Cancelable
        {
            get => cancelable;
            set
            {
                cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        public Dialog Dialog { get; private set; }

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(0, this, tag).Commit();
        }

        public void Dismiss()
        {
            if (dismissed)
            {
                return;
            }
            dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        /// <summary>Called when the dialog was dismissed: the fragment removes itself.</summary>
        public virtual void OnDismiss(IDialogInterface dialog)
        {
            Dismiss();
        }

        /// <summary>Shown with Show (no container) it is a dialog; put in a container it is a plain fragment, as on Android.</summary>
        internal override View PerformCreateView(ViewGroup container)
        {
            if (ContainerId == 0)
            {
                Dialog = OnCreateDialog(null);
            }
            return base.PerformCreateView(container);
        }

        internal override void PerformActivityCreated()
        {
            base.PerformActivityCreated();
            if (Dialog == null)
            {
                return;
            }
            if (View != null)
            {
                Dialog.SetContentView(View);
            }
            Dialog.SetCancelable(Cancelable);
            var dialog = Dialog;
            dialog.Dismissed = () => { if (Dialog == dialog) OnDismiss(dialog); };
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            Dialog?.Show();
        }

        internal override void PerformDestroyView()
        {
            base.PerformDestroyView();
            var dialog = Dialog;
            Dialog = null;
            dismissed = true;
            dialog?.Dismiss();
        }
    }
}
