/*
 * Keeps seven TextView references for one row layout, so a list adapter can skip repeated view
 * lookups when it reuses a row. Being a Java.Lang.Object, it can be stored on Android views, for
 * example as a Tag. It has the same shape as the six and eight slot holders.
 */
using System;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    class ReadoutHolderSeven : Java.Lang.Object
    {
        /// <summary>
        /// These references remain null until the row inflater assigns them.
        /// </summary>
        private TextView first;
        private TextView second;
        private TextView third;
        private TextView fourth;
        private TextView fifth;
        private TextView sixth;
        private TextView seventh;

        /// <summary>
        /// Plain storage with no validation, so a null assigned here surfaces only when the caller
        /// later touches the text view.
        /// </summary>
        public TextView First
        {
            get
            {
                return first;
            }
            set
            {
                first = value;
            }
        }

        public TextView Second
        {
            get
            {
                return second;
            }
            set
            {
                second = value;
            }
        }

        public TextView Third
        {
            get
            {
                return third;
            }
            set
            {
                third = value;
            }
        }

        public TextView Fourth
        {
            get
            {
                return fourth;
            }
            set
            {
                fourth = value;
            }
        }

        public TextView Fifth
        {
            get
            {
                return fifth;
            }
            set
            {
                fifth = value;
            }
        }

        public TextView Sixth
        {
            get
            {
                return sixth;
            }
            set
            {
                sixth = value;
            }
        }

        public TextView Seventh
        {
            get
            {
                return seventh;
            }
            set
            {
                seventh = value;
            }
        }
    }
}
