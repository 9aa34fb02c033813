/*
 * Holds one InfoListAdapter entry: a kind plus either a label or a value with a unit. The
 * constructor used decides which of these are set.
 */
namespace com.cynotec.OBDNow
{
	class InfoItem2
	{
		internal ItemKind KindValue;
		internal string LabelText;
		internal string ValueText;
		internal string UnitText;

		public string Label
		{
			get { return LabelText; }
			set { LabelText = value; }
		}

		public string Value
		{
			get { return ValueText; }
			set { ValueText = value; }
		}

		public string Unit
		{
			get { return UnitText; }
			set { UnitText = value; }
		}

		public ItemKind Kind
		{
			get { return KindValue; }
			set { KindValue = value; }
		}

		/// <summary>
		/// Label stays null, so the adapter draws this entry with the value-and-unit layout.
		/// </summary>
		internal InfoItem2(ItemKind kind, string value, string unit)
		{
			KindValue = kind;
			ValueText = value;
			UnitText = unit;
		}

		/// <summary>
		/// A non-empty label makes the adapter show the label layout instead.
		/// </summary>
		internal InfoItem2(ItemKind kind, string label)
		{
			KindValue = kind;
			LabelText = label;
		}

		internal InfoItem2(ItemKind kind)
		{
			KindValue = kind;
		}
	}
}
