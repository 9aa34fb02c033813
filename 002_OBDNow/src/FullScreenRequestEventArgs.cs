/*
 * Event data for a full-screen request carrying a circular or semicircular gauge type. Each
 * constructor sets only one of them, so the other keeps its enum default.
 */
using Java.Lang;

namespace com.cynotec.OBDNow
{
    public class FullScreenRequestEventArgs : System.EventArgs
    {
	    CircularGaugeType gaugeType;
	    SemiCircularGaugeType semiGaugeType;

        public CircularGaugeType CircularGaugeType {
            get { return this.gaugeType; }
            set { this.gaugeType = value; }
        }

        public SemiCircularGaugeType SemiCircularGaugeType {
            get { return this.semiGaugeType; }
            set { this.semiGaugeType = value; }
        }

        public FullScreenRequestEventArgs(CircularGaugeType type)
        {
            this.gaugeType = type;
        }

        public FullScreenRequestEventArgs(SemiCircularGaugeType type)
        {
            this.semiGaugeType = type;
        }
    }
}
