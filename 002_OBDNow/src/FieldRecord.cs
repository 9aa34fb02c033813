/*
 * Holds descriptive strings about one field, set through plain properties. It has two
 * constructors, which differ only in whether unit and description are filled in.
 */
namespace com.cynotec.OBDNow
{
	class FieldRecord
	{
		string id;
		string name;
		string type;
		string format;
		string unit;
		string description;

		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public string Format
		{
			get { return format; }
			set { format = value; }
		}

		public string Unit
		{
			get { return unit; }
			set { unit = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Unit and Description stay null with this overload, so readers must allow for missing
		/// values.
		/// </summary>
		internal FieldRecord(string id, string name, string type, string format)
		{
			Id = id;
			Name = name;
			Type = type;
			Format = format;
		}

		internal FieldRecord(string id, string name, string type, string format, string unit, string description)
		{
			Id = id;
			Name = name;
			Type = type;
			Format = format;
			Unit = unit;
			Description = description;
		}
	}
}
