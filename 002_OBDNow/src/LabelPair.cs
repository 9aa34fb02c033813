/*
 * Holds one record of an id, a code, a description and notes in an object derived from
 * Java.Lang.Object, so it can be handed to Java-side Android APIs.
 */
using System;
using Android.Database;
using Android.Database.Sqlite;
namespace com.cynotec.OBDNow
{
	public class LabelPair : Java.Lang.Object
	{
		private long _id;
		private string _code;
		private string _description;
		private string _howtofix;

		internal long Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		internal string Code
		{
			get
			{
				return _code;
			}
			set
			{
				_code = value;
			}
		}

		internal string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		/// <summary>
		/// Reads and writes the _howtofix field.
		/// </summary>
		internal string Notes
		{
			get
			{
				return _howtofix;
			}
			set
			{
				_howtofix = value;
			}
		}

		public LabelPair()
		{
			// A new default record has Id -1 and empty strings in every text field.
			Id = -1;
			Code = string.Empty;
			Description = string.Empty;
			Notes = string.Empty;
		}

		/// <summary>
		/// Notes is not set here and stays null, unlike the empty string set by the parameterless
		/// constructor.
		/// </summary>
		public LabelPair(long id, string code, string description)
		{
			Id = id;
			Code = code;
			Description = description;
		}
	}
}
