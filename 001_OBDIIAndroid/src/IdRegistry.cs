/*
 * Holds Android resource id numbers in nested static classes grouped by kind. Each class's static
 * constructor calls ResourceIdManager.UpdateIdValues, so that call runs on first use of the class,
 * before any of its fields is read.
 */
using Android.Graphics;
using Android.Media;

namespace com.cynotec.OBDIIAndroid
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class IdRegistry
    {
        public class AttributeIds
        {
            static AttributeIds()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private AttributeIds() { }
        }

        public class DrawableIds
        {
            public static int PrimaryIcon;

            public static int SecondaryIcon;

            static DrawableIds()
            {
                // Drawable fields get fixed values before the update call; the String fields get
                // none here and start at zero.
                PrimaryIcon = 2130837505;
                SecondaryIcon = 2130837504;
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private DrawableIds() { }
        }

        public class String
        {
            public static int ApplicationName;

            public static int Hello;

            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() { }
        }

        static IdRegistry()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
    }
}
