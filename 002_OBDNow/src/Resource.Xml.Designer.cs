#pragma warning disable 1591

namespace com.cynotec.OBDNow {
	
	
	/// <summary>
	///  Fake resource indexer type that allows us to generate fake code for the
	///  Android resource notation (e.g. Resource.Layout.Main).
	///  This class is never intended to be instantiated or copied.
	/// </summary>
	public partial class Resource {
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f080000
			public const int preferences = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int provider_paths = 2131230721;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
