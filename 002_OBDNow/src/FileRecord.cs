/*
 * Carries facts about one file as plain settable properties with no constructor logic. Values
 * never set stay at their defaults: null strings, DateTime.MinValue, zero size and false.
 */
using System;

namespace com.cynotec.OBDNow
{
	class FileRecord
	{
		string name;
		string path;
		DateTime createdAt;
		long size;
		bool isActive;
		string description;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		public DateTime CreatedAt
		{
			get { return createdAt; }
			set { createdAt = value; }
		}

		public long Size
		{
			get { return size; }
			set { size = value; }
		}

		public bool IsActive
		{
			get { return isActive; }
			set { isActive = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}
	}
}
