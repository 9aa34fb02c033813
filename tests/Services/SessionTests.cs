using System;
using System.IO;
using System.Linq;
using com.cynotec.OBDIIAndroid;
using Xunit;

namespace OBDNow.Tests.Services
{
    // The terminal pass-through and the engine's logs
    [Collection("Adapter")]
    public class SessionTests
    {
        [Fact]
        public void TerminalModeHandsTheAdaptersRepliesOnAsTheyCome()
        {
            using var bench = Bench.For("6", "pid 0C 1A F8", "voltage 12.6");
            string reply = null;
            bench.Run(() =>
            {
                bench.Engine.ErrorRaised += (s, e) => reply = e.Message;
                bench.Engine.ConnectionInfo = SwitchState.On;
                bench.Engine.SendCommand("ATRV\r");
            });
            bench.Until(() => reply != null);
            Assert.Equal("12.6V", reply.Trim());
        }

        [Fact]
        public void FileLogHoldsEachRequestAndReplyWithItsTime()
        {
            using var bench = Bench.For("6", "pid 01 00 07 65 04");
            string folder = Path.Combine(Path.GetTempPath(), "libsvc-log-" + Guid.NewGuid().ToString("N"));
            FileLogger.Enabled = true;
            FileLogger.SetLogDirectory(folder);
            bench.Do(() => bench.Engine.ReadMilStatus(), OBDMode.PROCESSED_DTCSMIL);
            FileLogger.Close2();
            string[] lines = File.ReadAllLines(Directory.GetFiles(folder).Single());
            Assert.Contains(lines, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^ *\d+ 0101 +\t\d\d:\d\d\.\d\d\d$"));
            Assert.Contains(lines, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^ *\d+ 410100076504 +\t\d\d:\d\d\.\d\d\d$"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ApplicationLogOverItsCapIsStartedAfresh()
        {
            string folder = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "OBDIILogs");
            string log = Path.Combine(folder, "ApplicationLog.txt");
            Directory.CreateDirectory(folder);
            File.WriteAllText(log, new string('x', 102401));
            AppLogWriter.AppendLog("Engine", "first");
            AppLogWriter.AppendLog("Engine", "second");
            string[] lines = File.ReadAllLines(log);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" - Source: Engine - Log: second", lines[1]);
            File.Delete(log);
        }
    }
}
