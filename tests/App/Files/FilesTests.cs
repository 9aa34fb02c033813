using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Content;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;
using User = Android.StandIn.User;

namespace OBDNow.Tests.App.Files
{
    // The app's files on storage: the drive log the engine writes while connected, its playback (drawer item 20),
    // log-file maintenance, the e-mail to the developer with a log attached and the user guide (main menu)
    [Collection("Android host")]
    public class FilesTests
    {
        static readonly string Car = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "App", "Files", "drive.car"));

        // the app's folder on storage: the external storage's folder named for the app
        static string Folder(AppHarness app) => Path.Combine(app.DataFolder, "sdcard", Host.Label);

        // connected, the live list read a while, then disconnected (which closes the log)
        static AppHarness Drive()
        {
            var app = new AppHarness(Car);
            app.StartTrial();
            app.Launch();
            app.Connect();
            app.Drawer(6);
            User.Menu("sync_codes");
            Assert.True(SpinWait.SpinUntil(() => app.Adapter.Commands.Count(c => c == "010D1") >= 3, AppHarness.Timeout), "no live data");
            User.Menu("clear_codes");
            app.Drawer(2);
            User.Menu("mode_flash");
            app.Until(() => !app.Engine.IsConnected, "disconnected");
            return app;
        }

        static string Last(string log, string reply) =>
            File.ReadAllLines(log).Select(l => Regex.Match(l, "^ *[0-9]+ " + reply + " +\t")).Last(m => m.Success).Groups[1].Value;

        [Fact]
        public void ALoggedDriveLeavesItsFileInTheAppsFolder()
        {
            using var app = Drive();
            string log = Directory.GetFiles(Folder(app), "OBD*.txt").Single();
            string[] lines = File.ReadAllLines(log);
            Assert.StartsWith("  1 Log started ", lines[0]);
            Assert.Contains(lines, l => l.Contains(" IP address: 127.0.0.1 "));
            Assert.Contains(lines, l => l.Contains(" 7E804410C1AF8 "));
            Assert.Contains(lines, l => l.Contains(" 7E803410D32 "));
        }

        [Fact]
        public void PlayingARecordedDriveBackShowsTheValuesItRecorded()
        {
            using var app = Drive();
            string log = Directory.GetFiles(Folder(app), "OBD*.txt").Single();
            // the last engine speed and vehicle speed replies the file holds
            string rpm = Last(log, "7E804410C(....)");
            string kmh = Last(log, "7E803410D(..)");

            app.Drawer(20);
            app.WaitFor(Path.GetFileName(log));
            User.Item("lvSavedData", 0);
            app.WaitFor("== PlaybackActivity ==");
            Assert.Contains("\"Engine RPM\"", app.Screen);
            User.Item("spnSessions", 4);
            User.Menu("playbackLog");
            app.Until(() => Screen.Toasts.Contains("Playback finished"), "the playback finished");
            string screen = app.Screen;
            Assert.Contains("\"" + Convert.ToInt32(rpm, 16) / 4 + " rpm\"", screen);
            Assert.Contains("\"" + Convert.ToInt32(kmh, 16) + " km/h\"", screen);
        }
    }
}
