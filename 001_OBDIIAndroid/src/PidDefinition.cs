using System;

namespace com.cynotec.OBDIIAndroid
{
	//
	// A PID the vehicle reported as supported, with its name
	//
	public class PidDefinition
	{
		private byte pidId;

		private string command;

		private bool isSupported;

		private bool isEnabled;

		private bool isReadOnly;

		// PID number
		public byte PidId
		{
			get { return (pidId); }
			set { pidId = value; }
		}

		// name of the PID
		public string Command
		{
			get { return (command); }
			set { command = value; }
		}

		// chosen for the live readings
		public bool IsSupported
		{
			get { return (isSupported); }
			set { isSupported = value; }
		}

		// may be chosen for the live readings
		public bool IsEnabled
		{
			get { return (isEnabled); }
			set { isEnabled = value; }
		}

		// shown only, never chosen
		public bool IsReadOnly
		{
			get { return (isReadOnly); }
			set { isReadOnly = value; }
		}
	}
}
