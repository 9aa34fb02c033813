/*
 * Event data that pairs a response string with its OBD mode; both are fixed at construction and
 * exposed read-only.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
	public class ResponseEventArgs : EventArgs
	{
		private OBDMode mode;

		private string response;

		public OBDMode Mode
		{
			get
			{
				return mode;
			}
		}

		public string Response
		{
			get
			{
				return response;
			}
		}

		public ResponseEventArgs(string response, OBDMode mode)
		{
			this.response = response;
			this.mode = mode;
		}
	}
}
