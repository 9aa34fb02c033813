/*
 * Holds up to five strings for one row. The constructor used decides which strings are set: either
 * a title with a summary and a note, or a title with a caption, a detail and a note.
 */
namespace com.cynotec.OBDNow
{
	class DetailRow
	{
		string title;
		string summary;
		string caption;
		string detail;
		string note;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Summary
		{
			get { return summary; }
			set { summary = value; }
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public string Detail
		{
			get { return detail; }
			set { detail = value; }
		}

		public string Note
		{
			get { return note; }
			set { note = value; }
		}

		/// <summary>
		/// Caption and Detail stay null with this overload.
		/// </summary>
		internal DetailRow(string title, string summary, string note)
		{
			Title = title;
			Summary = summary;
			Note = note;
		}

		/// <summary>
		/// Summary stays null with this overload.
		/// </summary>
		internal DetailRow(string title, string caption, string detail, string note)
		{
			Title = title;
			Caption = caption;
			Detail = detail;
			Note = note;
		}
	}
}
