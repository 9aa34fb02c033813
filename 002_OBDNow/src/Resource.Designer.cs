#pragma warning disable 1591

namespace com.cynotec.OBDNow {
	
	
	/// <summary>
	///  AUTO\-GENERATED Resource CLASS
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			com.cynotec.OBDIIAndroid.IdRegistry.String.ApplicationName = 2131361853;
			com.cynotec.OBDIIAndroid.IdRegistry.String.Hello = 2131361852;
			PCLCrypto.Resource.String.ApplicationName = 2131361853;
			PCLCrypto.Resource.String.Hello = 2131361852;
			Xamarin.Auth.Resource.Animation.slide_in_right = 2131034128;
			Xamarin.Auth.Resource.Animation.slide_out_left = 2131034129;
			Xamarin.Auth.Resource.Drawable.ic_arrow_back = 2130837610;
			Xamarin.Auth.Resource.Id.webview = 2131493051;
			Xamarin.Auth.Resource.Layout.activity_webview = 2130968606;
			Xamarin.Auth.Resource.String.ApplicationName = 2131361853;
			Xamarin.Auth.Resource.String.Hello = 2131361852;
			Xamarin.Auth.Resource.String.library_name = 2131361792;
			Xamarin.Auth.Resource.String.title_activity_webview = 2131361793;
			Xamarin.InAppBilling.Resource.String.library_name = 2131361792;
		}
		
		public partial class Animation {
			// aapt resource value: 0x7f040000
			public const int abc_fade_in = 2131034112;
			
			// aapt resource value: 0x7f040001
			public const int abc_fade_out = 2131034113;
			
			// aapt resource value: 0x7f040002
			public const int abc_grow_fade_in_from_bottom = 2131034114;
			
			// aapt resource value: 0x7f040003
			public const int abc_popup_enter = 2131034115;
			
			// aapt resource value: 0x7f040004
			public const int abc_popup_exit = 2131034116;
			
			// aapt resource value: 0x7f040005
			public const int abc_shrink_fade_out_from_bottom = 2131034117;
			
			// aapt resource value: 0x7f040006
			public const int abc_slide_in_bottom = 2131034118;
			
			// aapt resource value: 0x7f040007
			public const int abc_slide_in_top = 2131034119;
			
			// aapt resource value: 0x7f040008
			public const int abc_slide_out_bottom = 2131034120;
			
			// aapt resource value: 0x7f040009
			public const int abc_slide_out_top = 2131034121;
			
			// aapt resource value: 0x7f04000a
			public const int abc_tooltip_enter = 2131034122;
			
			// aapt resource value: 0x7f04000b
			public const int abc_tooltip_exit = 2131034123;
			
			// aapt resource value: 0x7f04000c
			public const int design_bottom_sheet_slide_in = 2131034124;
			
			// aapt resource value: 0x7f04000d
			public const int design_bottom_sheet_slide_out = 2131034125;
			
			// aapt resource value: 0x7f04000e
			public const int design_snackbar_in = 2131034126;
			
			// aapt resource value: 0x7f04000f
			public const int design_snackbar_out = 2131034127;
			
			// aapt resource value: 0x7f040010
			public const int slide_in_right = 2131034128;
			
			// aapt resource value: 0x7f040011
			public const int slide_out_left = 2131034129;
			
			static Animation() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Animation() {
			}
		}
		
		public partial class Animator {
			// aapt resource value: 0x7f050000
			public const int design_appbar_state_list_animator = 2131099648;
			
			// aapt resource value: 0x7f050001
			public const int design_fab_hide_motion_spec = 2131099649;
			
			// aapt resource value: 0x7f050002
			public const int design_fab_show_motion_spec = 2131099650;
			
			// aapt resource value: 0x7f050003
			public const int mtrl_btn_state_list_anim = 2131099651;
			
			// aapt resource value: 0x7f050004
			public const int mtrl_btn_unelevated_state_list_anim = 2131099652;
			
			// aapt resource value: 0x7f050005
			public const int mtrl_chip_state_list_anim = 2131099653;
			
			// aapt resource value: 0x7f050006
			public const int mtrl_fab_hide_motion_spec = 2131099654;
			
			// aapt resource value: 0x7f050007
			public const int mtrl_fab_show_motion_spec = 2131099655;
			
			// aapt resource value: 0x7f050008
			public const int mtrl_fab_transformation_sheet_collapse_spec = 2131099656;
			
			// aapt resource value: 0x7f050009
			public const int mtrl_fab_transformation_sheet_expand_spec = 2131099657;
			
			static Animator() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Animator() {
			}
		}
	}
}
#pragma warning restore 1591
