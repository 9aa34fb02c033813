// The freeze frame PIDs are kept in the same kind of collection as the PIDs of the live readings
global using PidDefinitionList = com.cynotec.OBDIIAndroid.PidDefinitionCollection;

using System;
using System.Collections;
using System.Collections.Generic;

namespace com.cynotec.OBDIIAndroid
{
	//
	// Collection of PID definitions, found by position or by PID number
	//
	public class PidDefinitionCollection : CollectionBase
	{
		// primary index
		public PidDefinition this[int index]
		{
			get
			{
				if ((index < 0) || (index > List.Count - 1))
					return (null);
				else
					return ((PidDefinition)List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		// index by PID
		public PidDefinition this[byte pidId]
		{
			get { return (this[FindIndex(pidId)]); }
		}

		public int Add(PidDefinition pid) // add entry
		{
			return (List.Add(pid));
		}

		public void SortByPidId() // order the entries by PID
		{
			InnerList.Sort(Comparer<object>.Create((first, second) => ((PidDefinition)first).PidId.CompareTo(((PidDefinition)second).PidId)));
		}

		public int FindIndex(byte id) // return index of entry by ID
		{
			int i = 0;
			while (i < List.Count)
			{
				if (((PidDefinition)List[i]).PidId == id)
					return (i);
				i++;
			}
			return (-1);
		}
	}
}
