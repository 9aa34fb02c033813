/*
 * Defines ObdParameter, a record of get/set properties, and ObdParameterCollection, a
 * CollectionBase list of them read by position or by a byte matched against ServiceMode; both
 * reads give null when nothing matches. SyncContextHolder only keeps the SynchronizationContext
 * passed to its constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;

namespace com.cynotec.OBDIIAndroid
{ 
    public class StatusEventArgs2
        : EventArgs
    { 
        public StatusEventArgs2() { }
    }

    public class SyncContextHolder
    {
        private SynchronizationContext syncContext;

        public SynchronizationContext SyncContext { get { return syncContext; } }

        public SyncContextHolder(SynchronizationContext context)
        {
            syncContext = context;
        }
    }


public class ObdParameter
{
    private byte serviceMode;

    private byte pidCode;

    private byte dataFormat;

    private string label;

    private byte flags;

    private int offset;

    private int length;

    private int scale;

    private string unit;

    public byte Flags { get { return flags; } set { flags = value; } }

    public int Offset { get { return offset; } set { offset = value; } }

    public int Length { get { return length; } set { length = value; } }

    public int Scale { get { return scale; } set { scale = value; } }

    public string Unit { get { return unit; } set { unit = value; } }

    public byte ServiceMode { get { return serviceMode; } set { serviceMode = value; } }

    public byte PidCode { get { return pidCode; } set { pidCode = value; } }

    public byte DataFormat { get { return dataFormat; } set { dataFormat = value; } }

    /// <summary>
    /// Trims on every set; assigning null throws NullReferenceException from Trim.
    /// </summary>
    public string Label { get { return label; } set { label = value.Trim(); } }
}


/// <summary>
/// Represents a collection of tid's.
/// </summary>
public class ObdParameterCollection : CollectionBase
{
    public ObdParameter this[int index]
    {
        get
        {
            // An index outside 0 to Count-1, including the -1 from FindIndex, returns null instead
            // of throwing.
            if (index < 0 || index > base.List.Count - 1)
            {
                return null;
            }
            return (ObdParameter)this.List[index];
        }

        // The setter has no such check; an out-of-range index throws from the underlying list.
        set { this.List[index] = value; }
    }

    public ObdParameter this[byte tidID]
    {
        // Matches on ServiceMode; an int argument picks the positional indexer instead, so coll[2]
        // is position 2 while coll[(byte)2] is the first item whose ServiceMode is 2.
        get { return this[FindIndex(tidID)]; }
    }


    /// <summary>
    /// TID</summary>
    /// <param name="parameter">
    /// TidStructure </param>
    /// <returns>
    /// int List.Add(TID tid) </returns>
    public int Add(ObdParameter parameter)
    {
        return base.List.Add(parameter);
    }

    /// <summary>
    /// TidStructureindex </summary>
    /// <param name="serviceMode">
    /// TID </param>
    /// <returns>
    /// index of the first match, or -1 </returns>
    private int FindIndex(byte serviceMode)
    {
        // Linear scan in list order; with duplicates the earliest entry wins.
        for (int i = 0; i < base.List.Count; i++)
        {
            if (((ObdParameter)base.List[i]).ServiceMode == serviceMode)
            {
                return i;
            }
        }
        return -1;
    }
}
}
