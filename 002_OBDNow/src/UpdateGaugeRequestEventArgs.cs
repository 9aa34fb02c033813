/*
 * Event data for a gauge update request, carrying which semicircular gauge type to update.
 */
using System;

namespace com.cynotec.OBDNow
{
    public class UpdateGaugeRequestEventArgs : EventArgs
    {
        public UpdateGaugeRequestEventArgs(SemiCircularGaugeType type)
        {
            GaugeType = type;
        }

        public SemiCircularGaugeType GaugeType { get; set; }
    }
}
