using System;

namespace com.cynotec.OBDIIAndroid
{
	//
	// Trace of the decoded readings, written to the device log
	//
	public static class TraceLogger
	{
		public static void WriteMessage(string message)
		{
			Android.Util.Log.Verbose(ObdEventHub.InterpreterName, message);
		}
	}
}
