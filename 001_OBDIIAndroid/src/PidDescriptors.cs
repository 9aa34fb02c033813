/*
 * Builds lookup data for OBD parameters: a table of description strings keyed by test ID, a
 * wrapper around a status bit word, a list of ObdParameter entries searchable by position or by
 * ID, and a PID definition whose values are reported raw in metric regions and converted
 * otherwise. Each type stands alone; none of them calls the others.
 */
using System;
using System.Collections;
using System.Globalization;

namespace com.cynotec.OBDIIAndroid
{
    //
    // Table of descriptions indexed by test ID
    //
    public class PidDescriptionTable
    {
        /// <summary>
        /// Keys are boxed ints kept in ascending order, so iterating gives IDs 0 through 0xff in
        /// order.
        /// </summary>
        private SortedList descriptions;

        public SortedList Descriptions
        {
            get { return descriptions; }
        }
        // class constructor
        public PidDescriptionTable()
        {
            descriptions = new SortedList();
            // SortedList.Add throws on a duplicate key, so each ID may be added only once across
            // all the steps below.
            descriptions.Add(0x0, string.Empty);
            descriptions.Add(0x1, StringTable.GetString(0x33E));
            descriptions.Add(0x2, StringTable.GetString(0x7CED));
            descriptions.Add(0x3, StringTable.GetString(0x7C9A));
            descriptions.Add(0x4, StringTable.GetString(0x7C40));
            descriptions.Add(0x5, StringTable.GetString(0x7C1F));
            descriptions.Add(0x6, StringTable.GetString(0x7DC2));
            descriptions.Add(0x7, StringTable.GetString(0x7D8B));
            descriptions.Add(0x8, StringTable.GetString(0x7DB6));
            descriptions.Add(0x9, StringTable.GetString(0x7D65));
            descriptions.Add(0xa, StringTable.GetString(0x7D16));
            descriptions.Add(0xb, StringTable.GetString(0x6D83));
            descriptions.Add(0xc, StringTable.GetString(0x6D49));
            // IDs 0xd through 0x1f all share one string.
            for (int tid = 0xd; tid <= 0x1f; tid++)
                descriptions.Add(tid, StringTable.GetString(0x6D78));
            descriptions.Add(0x20, StringTable.GetString(0x6D29));
            // Fills the rest of the byte range. 0x2e is skipped and gets no entry, so looking it
            // up through the SortedList indexer gives null. 0x40 and 0x60 share the string used
            // for 0x20, and every other ID here shares a second string.
            for (int tid = 0x21; tid <= 0xff; tid++)
            {
                if (tid == 0x2e)
                    continue;
                if ((tid == 0x40) || (tid == 0x60))
                    descriptions.Add(tid, StringTable.GetString(0x6D29));
                else
                    descriptions.Add(tid, StringTable.GetString(0x6D09));
            }
        }
    }


    //
    // Wraps a set of status bits
    //
	
    public class StatusFlags
    {
        //
        // state variables
        //

        private uint bits;


        // constructor
        public StatusFlags(uint bits)
        {
            this.bits = bits;
        }


        public uint Bits
        {
            get { return (bits); }
            set { bits = value; }
        }
        public bool IsLowBitSet
        {
            // Tests only bit 0. For example, bits 5 gives true and bits 4 gives false.
            get { uint mask = 1; return ((bits & mask) == mask); }
        }
    }


    //
    // Collection of OBD parameters
    //
	
    public class ParameterDescriptorCollection : CollectionBase
    {

        //
        // controller functions
        //
        // primary index
        public ObdParameter this[int index]
        {
            get
            {
                // An out-of-range index gives null instead of throwing. The setter below has no
                // such check.
                if ((index < 0) || (index > List.Count - 1))
                    return (null);
                else
                    return ((ObdParameter)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }
        // index by TID
        public ObdParameter this[byte tidID]
        {
            // A byte argument picks this overload rather than the int one. If no entry matches,
            // FindIndex returns -1, which the int indexer turns into null.
            get { return (this[FindIndex(tidID)]); }
        }

        public int Add(ObdParameter parameter) // add entry
        {
            return (List.Add(parameter));
        }
        /// <summary>
        /// Linear scan that returns the first match, so with duplicate IDs the later entries are
        /// never found.
        /// </summary>
        private int FindIndex(byte id) // return index of entry by ID
        {
            int i = 0;
            while (i < List.Count)
            {
                // Matches on the ServiceMode property, not on list position.
                if (((ObdParameter)List[i]).ServiceMode == id)
                    return (i);
                i++;
            }
            return (-1);
        }
    }
	
    //
    // Represents a PID definition whose values are 
    // returned in metric or converted units
    //

    public class PidDefinition2
    {
        //
        // constructor
        //

        public PidDefinition2()
        {
            // Scale starts at 1 and offset at 0, so before either is set a converted value equals
            // the stored one.
            scale = 1;
            imperialUnit = string.Empty;
        }


        //
        // functions
        //

        // basic properties
        private byte id;
        public byte Id
        {
            get { return (id); }
            set { id = value; }
        }
        private string name;
        public string Name
        {
            get { return (name); }
            set { name = value; }
        }
        private double minValue;
        public double MinValue
        {
            get { return (minValue); }
            set { minValue = value; }
        }
        private double maxValue;
        public double MaxValue
        {
            get { return (maxValue); }
            set { maxValue = value; }
        }
        private string metricUnit;
        public string MetricUnit
        {
            get { return (metricUnit); }
            set { metricUnit = value; }
        }
        private string imperialUnit;
        public string ImperialUnit
        {
            get { return (imperialUnit); }
            set { imperialUnit = value; }
        }

        // return value based on units specified
        private double primaryValue;
        public double PrimaryValue
        {
            get
            {

                // Metric regions get the stored value unchanged and unrounded. The result depends
                // on the device's current region settings, read on every call.
                if (RegionInfo.CurrentRegion.IsMetric == true)
                    return (primaryValue);
                else
                {
                    // Converted value is value × scale + offset, rounded to 3 decimals. For
                    // example, 100 with scale 1.8 and offset 32 gives 212. With offset 0 both
                    // branches give the same number.
                    if (offset == 0)
                        return (Math.Round(primaryValue * scale, 3));
                    else
                        return (Math.Round((primaryValue * scale) + offset, 3));
                }
            }
            set { primaryValue = value; }
        }

        private double secondaryValue;
        public double SecondaryValue
        {
            // in metric or english units
            get
            {
                // Uses the same region test and the same conversion as PrimaryValue, sharing its
                // scale and offset.
                if (RegionInfo.CurrentRegion.IsMetric == true)
                    return (secondaryValue);
                else
                {
                    if (offset == 0)
                        return (Math.Round(secondaryValue * scale, 3));
                    else
                        return (Math.Round((secondaryValue * scale) + offset, 3));
                }
            }
            set { secondaryValue = value; }
        }

        // parameters to calculate value in metric 
        // or english units (based on conversion 
        // factors) to be used
        private double scale;
        public double Scale
        {
            get { return (scale); }
            set { scale = value; }
        }
        private double offset;
        public double Offset
        {
            get { return (offset); }
            set { offset = value; }
        }

        // return value as formatted string
        public string SecondaryText
        {
            // ToString uses the current culture, so the decimal separator can vary by device. The
            // text reflects the converted value when the region is not metric.
            get { return (SecondaryValue.ToString()); }
        }
        public string PrimaryText
        {
            get { return (PrimaryValue.ToString()); }
        }
    }
	
}
