/*
 * Event data that carries a message string and the OBD mode it belongs to; the constructor sets
 * both, and neither can change afterwards.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
	public class MessageEventArgs2 : EventArgs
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
		}

		public MessageEventArgs2(string message, OBDMode mode)
		{
			this.message = message;
			this.mode = mode;
		}
	}
}
