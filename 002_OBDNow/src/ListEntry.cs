/*
 * Pairs a display name with an EntryStatus; EntryListAdapter2 picks each row's font from that
 * status.
 */
namespace com.cynotec.OBDNow
{
	class ListEntry
	{
		internal string NameValue;
		internal EntryStatus StatusValue;

		public EntryStatus Status
		{
			get { return StatusValue; }
			set { StatusValue = value; }
		}

		public string Name
		{
			get { return NameValue; }
			set { NameValue = value; }
		}

		internal ListEntry()
		{
		}

		internal ListEntry(string name, EntryStatus status)
		{
			NameValue = name;
			StatusValue = status;
		}

		/// <summary>
		/// Status keeps the enum's default value here.
		/// </summary>
		internal ListEntry(string name)
		{
			NameValue = name;
		}
	}
}
