/*
 * Event data that pairs a status message with its OBD mode. The mode is fixed at construction, but
 * Message has a public setter, so any holder of the instance can change it.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
	public class StatusEventArgs : EventArgs
	{
		private OBDMode mode;

		private string message;

		public OBDMode Mode
		{
			get
			{
				return mode;
			}
		}

		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}

		public StatusEventArgs(string message, OBDMode mode)
		{
			this.message = message;
			this.mode = mode;
		}
	}
}
