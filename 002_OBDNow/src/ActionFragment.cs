/*
 * Shows a layout with a button whose click handler throws an exception. CreateInstance stores a
 * position in the arguments bundle under a looked-up key. OnStart finds the button in the view
 * returned by OnCreateView and attaches the throwing handler, so the exception escapes on the UI
 * thread when the button is tapped.
 */
using Android.OS;
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Graphics;

namespace com.cynotec.OBDNow
{
	internal class ActionFragment : Android.Support.V4.App.Fragment
	{
		private Android.Widget.Button testButton;

		internal ActionFragment()
		{
		}

		internal static ActionFragment CreateInstance(int position)
		{
			// RetainInstance keeps this same fragment object across activity re-creation, so its
			// fields survive configuration changes.
			ActionFragment fragment = new ActionFragment{RetainInstance = true, Arguments = new Android.OS.Bundle()};
			fragment.Arguments.PutInt(ResourceStrings.Lookup(11295), position);
			return fragment;
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.Crash, container, false);
		}

		public override void OnStart()
		{
			base.OnStart();
			Bundle arguments = base.Arguments;
			testButton = View.FindViewById<Android.Widget.Button>(Resource.Id.button_crashit);
			// View is the layout returned by OnCreateView, so this lookup depends on OnCreateView
			// having run first.
			testButton.Click += delegate
			{
				throw new System.Exception(ResourceStrings.Lookup(1166));
			};
		}
	}
}
