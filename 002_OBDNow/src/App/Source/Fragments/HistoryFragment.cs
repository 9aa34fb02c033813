using System;

namespace com.cynotec.OBDNow
{
    internal partial class SensorFragment : Android.Support.V4.App.Fragment
    {
        internal void ShowDtcStatus(object sender, DtcStatusArgs args)
        {
            string description = string.Empty;
            string value = string.Empty;

            if (args.uvs)
            {
                value = args.uwe;
                description = args.wvr + ResourceStrings.Lookup(10348);
            }
            else if (args.uvw)
            {
                value = args.uwe;
                description = args.wvr + ResourceStrings.Lookup(10363);
            }

            if (args.uvt || args.uvx)
            {
                value = args.uwf;

                if (args.uvt)
                {
                    description = args.wvr + ResourceStrings.Lookup(10311);
                }
                else
                {
                    description = args.wvr + ResourceStrings.Lookup(10326);
                }
            }

            if (args.uvu || args.uvy)
            {
                value = args.uwg;

                if (args.uvu)
                {
                    description = args.wvr + ResourceStrings.Lookup(11170);
                }
                else if (args.uvy)
                {
                    description = args.wvr + ResourceStrings.Lookup(11185);
                }
            }

            if (args.uvv || args.uvz)
            {
                value = args.uwh;

                if (args.uvv)
                {
                    description = args.wvr + ResourceStrings.Lookup(11165);
                }
                else if (args.uvz)
                {
                    description = args.wvr + ResourceStrings.Lookup(11244);
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, args.wvs, value));
        }

        private void ShowLiveData(object sender, DiagnosticRaisedArgs args)
        {
            string description = string.Empty;
            string value = string.Empty;

            if (args.ygs || args.ygt)
            {
                description = args.wvr + ResourceStrings.Lookup(11256);

                value = args.yhi + ResourceStrings.Lookup(13638) + args.yhj;
            }

            if (args.ygu || args.ygv)
            {
                description = args.wvr + ResourceStrings.Lookup(11215);

                value = args.yhk + ResourceStrings.Lookup(13638) + args.yhl;
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, args.wvs, value));
        }

        internal void ShowTripInfo(object sender, ReadingData72 args)
        {
            string description = string.Empty;
            string value = string.Empty;
            string detail = string.Empty;

            if (args.kmy)
            {
                description = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvr + ResourceStrings.Lookup(11206);
                value = args.knj;
                description += ResourceStrings.Lookup(11054);
                value = value + ResourceStrings.Lookup(10564) + args.knk;
                detail = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvs;

                if (args.kmz)
                {
                    description += ResourceStrings.Lookup(11046);
                    value = value + ResourceStrings.Lookup(10564) + args.knl;
                    detail = args.kmw;
                }
            }

            if (args.knb)
            {
                description = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvr + ResourceStrings.Lookup(11065);
                value = args.knp;
                description += ResourceStrings.Lookup(11054);
                value = value + ResourceStrings.Lookup(10564) + args.knq;
                detail = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvs;

                if (args.knc)
                {
                    description += ResourceStrings.Lookup(11046);
                    value = value + ResourceStrings.Lookup(10564) + args.knr;
                    detail = args.kmw;
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, detail, value));
        }

        internal void ShowFreezeFrame(object sender, BoostEventArgs args)
        {
            string tmpPendingDTC = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvr + ResourceStrings.Lookup(11855);

            string tmpValue = string.Empty;

            if (args.gjo)
            {
                tmpPendingDTC += ResourceStrings.Lookup(11009);

                if (args.gjp)
                {
                    tmpPendingDTC += ResourceStrings.Lookup(11125);
                    tmpValue = string.Format(ResourceStrings.Lookup(11085), args.gka, args.gkb, args.gke);
                }
                else
                {
                    tmpValue = string.Format(ResourceStrings.Lookup(11109), args.gka, args.gkb);
                }
            }
            else if (args.gjr)
            {
                tmpPendingDTC += ResourceStrings.Lookup(11095);

                if (args.gjs)
                {
                    tmpPendingDTC += ResourceStrings.Lookup(11125);
                    tmpValue = string.Format(ResourceStrings.Lookup(11085), args.gkd, args.gkc, args.gkf);
                }
                else
                {
                    tmpValue = string.Format(ResourceStrings.Lookup(11109), args.gkd, args.gkc);
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), tmpPendingDTC, ((com.cynotec.OBDIIAndroid.SensorReading)args).wvs, tmpValue));
        }

        private void ShowPendingCodes(object sender, PendingCodeArgs args)
        {
            string description = string.Empty;
            string value = string.Empty;

            if (args.jhi)
            {
                description = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvr + ResourceStrings.Lookup(10939);

                if (args.jhk)
                {
                    description += ResourceStrings.Lookup(11125);
                    value = args.jhs + ResourceStrings.Lookup(10564) + args.jht + ResourceStrings.Lookup(10564) + args.jia;
                }
                else
                {
                    value = args.jhs + ResourceStrings.Lookup(13638) + args.jht;
                }
            }
            else if (args.jhl)
            {
                description = ((com.cynotec.OBDIIAndroid.SensorReading)args).wvr + ResourceStrings.Lookup(10910);

                if (args.jhn)
                {
                    description += ResourceStrings.Lookup(11125);
                    value = args.jhu + ResourceStrings.Lookup(10564) + args.jhv + ResourceStrings.Lookup(10564) + args.jib;
                }
                else
                {
                    value = args.jhu + ResourceStrings.Lookup(13638) + args.jhv;
                }
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, ((com.cynotec.OBDIIAndroid.SensorReading)args).wvs, value));
        }

        private void ShowMonitorValues(object sender, MonitorValueArgs args)
        {
            string description = args.wvr + ResourceStrings.Lookup(11855);
            string value = string.Empty;

            if (args.xkd)
            {
                description += ResourceStrings.Lookup(10977);

                value = args.xkl;
            }
            else if (args.xke)
            {
                description += ResourceStrings.Lookup(11004);

                value = args.xkm;
            }
            else if (args.xkf)
            {
                description += ResourceStrings.Lookup(10999);

                value = args.xkn;
            }
            else if (args.xkg)
            {
                description += ResourceStrings.Lookup(10994);

                value = args.xko;
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, args.wvs, value));
        }

        private void ShowMonitorStatus(object sender, MonitorStatusArgs args)
        {
            string description = args.wvr + ResourceStrings.Lookup(10957);
            string value = string.Empty;

            if (args.gro)
            {
                description += ResourceStrings.Lookup(10949);

                value = args.grs;
            }

            if (args.grp)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);

                value += string.IsNullOrEmpty(value) ? args.grt : ResourceStrings.Lookup(10564) + args.grt;
            }

            if (args.grq)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);

                value += string.IsNullOrEmpty(value) ? args.gru : ResourceStrings.Lookup(10564) + args.gru;
            }

            if (args.grr)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);

                value += string.IsNullOrEmpty(value) ? args.grv : ResourceStrings.Lookup(10564) + args.grv;
            }

            int lastValueDelimiter = description.LastIndexOf(ResourceStrings.Lookup(10560));

            if (lastValueDelimiter != -1)
            {
                description = description.Substring(0, lastValueDelimiter);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, args.wvs, value));
        }

        private void ShowMonitorTests(object sender, MonitorTestArgs args)
        {
            string description = args.wvr + ResourceStrings.Lookup(10957);
            string value = string.Empty;

            if (args.kkq)
            {
                description += ResourceStrings.Lookup(10949);

                value = args.kku;
            }

            if (args.kkr)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10432) : ResourceStrings.Lookup(10435);

                value += string.IsNullOrEmpty(value) ? args.kkv : ResourceStrings.Lookup(10564) + args.kkv;
            }

            if (args.kks)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10974) : ResourceStrings.Lookup(10945);

                value += string.IsNullOrEmpty(value) ? args.kkw : ResourceStrings.Lookup(10564) + args.kkw;
            }

            if (args.kkt)
            {
                description += description.Contains(ResourceStrings.Lookup(10560)) ? ResourceStrings.Lookup(10968) : ResourceStrings.Lookup(10971);

                value += string.IsNullOrEmpty(value) ? args.kkx : ResourceStrings.Lookup(10564) + args.kkx;
            }

            int lastValueDelimiter = description.LastIndexOf(ResourceStrings.Lookup(10560));

            if (lastValueDelimiter != -1)
            {
                description = description.Substring(0, lastValueDelimiter);
            }

            AddItemToAdapter(new ItemDetails(ResourceStrings.Lookup(9414) + args.wvq.ToString(), description, args.wvs, value));
        }
    }
}
