/*
 * Carries a gauge type and an integer index as event data, both set by the constructor and
 * afterwards readable and writable through plain properties over private fields.
 */
using System;

namespace com.cynotec.OBDNow
{
    public class ReplaceGaugeRequestEventArgs : EventArgs
    {
        private SemiCircularGaugeType type;

        public SemiCircularGaugeType GaugeType
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        private int index;

        public int IndexOfChild
        {
            get
            {
                return index;
            }

            set
            {
                index = value;
            }
        }

        /// <summary>
        /// Stores both arguments as given, with no check on the index.
        /// </summary>
        public ReplaceGaugeRequestEventArgs(SemiCircularGaugeType type, int index)
        {
            this.type = type;
            this.index = index;
        }
    }
}
