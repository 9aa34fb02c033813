/*
 * Caches the label and radio button of one list row for reuse, and derives from Java.Lang.Object
 * so it can be handed to Android APIs.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Provide the cached values for a ListView row
    /// </summary>
    internal class OptionViewHolder : Java.Lang.Object
    {
        private TextView label;
        private RadioButton radio;

        public TextView Label { get => label; set => label = value; }
        public RadioButton Radio { get => radio; set => radio = value; }
    }
}
