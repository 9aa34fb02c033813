using System;
using System.IO;

namespace com.cynotec.OBDIIAndroid
{
	//
	// Trace of the decoded readings, written to the device log and, while enabled, to a file in the folder given to Open
	// (the app's FileExporter: the "OBD data logging" export)
	//
	public static class TraceLogger
	{
		private static string logPath;
		private static StreamWriter sw;

		public static bool IsEnabled { get; set; }

		public static void Open(string folder)
		{
			logPath = folder;
			if (!Directory.Exists(folder))
				Directory.CreateDirectory(folder);
		}

		public static void WriteMessage(string message)
		{
			Android.Util.Log.Verbose(ObdEventHub.InterpreterName, message);
			if (!IsEnabled || string.IsNullOrEmpty(logPath))
				return;
			if (sw == null)
				sw = new StreamWriter(File.Create(Path.Combine(logPath, "Sensors" + DateTime.Now.ToString(StringTable.GetString(14736)) + StringTable.GetString(14743))));
			sw.WriteLine(message);
		}

		public static void Flush()
		{
			if (sw == null)
				return;
			sw.Close();
			sw = null;
		}
	}
}
