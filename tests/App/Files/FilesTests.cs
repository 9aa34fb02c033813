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

        // the app's folder on storage: the external storage's folder named with the app's label
        static string Folder(AppHarness app) => Path.Combine(app.DataFolder, "sdcard", "OBDNow");

        // connected, the live list read a while, then disconnected (which closes the log)
        static AppHarness Drive()
        {
            var app = AppHarness.Connected(Car);
            app.Drawer(6);
            User.Menu("sync_codes");
            Assert.True(SpinWait.SpinUntil(() => app.Adapter.Commands.Count(c => c == "010D1") >= 10, AppHarness.Timeout), "no live data");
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

        static string Progress(AppHarness app) => Regex.Match(app.Screen, "ProgressBar #progressbar ([0-9]+)/").Groups[1].Value;

        [Fact]
        public void PauseHoldsThePlaybackWherePlayGoesOnAndStopRewinds()
        {
            using var app = Drive();
            app.Drawer(20);
            User.Item("lvSavedData", 0);
            User.Item("spnSessions", 0);
            User.Menu("playbackLog");
            app.Until(() => Screen.Text().Contains(" rpm\""), "a value played");
            User.Menu("playerPause");
            Host.Wait(100);
            string paused = Progress(app);
            Host.Wait(300);
            Assert.Equal(paused, Progress(app));
            User.Menu("playbackLog");
            app.Until(() => int.Parse(Progress(app)) > int.Parse(paused), "the playback going on");
            User.Menu("playerStop");
            app.Until(() => Screen.Toasts.Contains("Playback stopped."), "the playback stopped");
            Assert.Equal("0", Progress(app));
        }

        // the app started (no adapter needed) with recorded files of these names in its folder, the first one newest
        static AppHarness WithFiles(params string[] names)
        {
            var app = new AppHarness(Car);
            app.Launch();
            AddFiles(app, names);
            return app;
        }

        static void AddFiles(AppHarness app, params string[] names)
        {
            Directory.CreateDirectory(Folder(app));
            for (int i = 0; i < names.Length; i++)
            {
                string file = Path.Combine(Folder(app), names[i]);
                File.WriteAllText(file, names[i]);
                File.SetLastWriteTime(file, DateTime.Now.AddHours(-i));
            }
        }

        [Fact]
        public void AFileWithoutTheEnginesLinesIsNotPlayedBack()
        {
            using var app = WithFiles("notes.txt");
            app.Drawer(20);
            User.Item("lvSavedData", 0);
            app.WaitFor("== PlaybackActivity ==");
            Assert.Contains("No ECUs found in the recorded file.", Screen.Toasts);
            Assert.DoesNotContain("#textView_pid_description", app.Screen);
        }

        [Fact]
        public void MaintenanceDeletesTheSelectedFilesAndKeepsTheRest()
        {
            using var app = WithFiles("OBD3.txt", "OBD2.txt", "OBD1.txt");
            User.Menu("menu_disconnect_obd");
            app.WaitFor("== FileMaintenanceActivity ==");
            User.Item("recyclerview", 0);
            User.Item("recyclerview", 2);
            User.Menu("deleteselectedtrips");
            Assert.Equal(new[] { "OBD2.txt" }, Directory.GetFiles(Folder(app)).Select(Path.GetFileName));
            string screen = app.Screen;
            Assert.Contains("\"OBD2.txt\"", screen);
            Assert.DoesNotContain("OBD1.txt", screen);
        }

        [Fact]
        public void SelectAllTurnsEachRowsSelectionOver()
        {
            using var app = WithFiles("OBD2.txt", "OBD1.txt");
            User.Menu("menu_disconnect_obd");
            User.Item("recyclerview", 0);
            User.Menu("deleteAllTrips");
            User.Menu("deleteselectedtrips");
            Assert.Equal(new[] { "OBD2.txt" }, Directory.GetFiles(Folder(app)).Select(Path.GetFileName));
        }

        [Fact]
        public void TheEmailToTheDeveloperAsksForSignInFirst()
        {
            using var app = WithFiles();
            User.Menu("menu_restore");
            Assert.Contains("Please sign in first to send a report.", Screen.Toasts);
            Assert.Contains("== MainActivity ==", app.Screen);
        }

        [Fact]
        public void TheEmailFormRefusesAnEmptyAddressAndSendsWithTheChosenLogAttached()
        {
            using var licenceServer = new LicenceServerStandIn();
            using var web = new WebSiteStandIn();
            using var app = new AppHarness(Car);
            try
            {
                Host.HttpHost = "127.0.0.1:" + web.Start();
                app.SetPreference("pref_licence_server", "http://127.0.0.1:" + licenceServer.Start());
                app.Launch();
                AddFiles(app, "OBD2.txt", "OBD1.txt");
                SignInStandIn.Email = "jane.doe@example.com";
                User.Menu("menu_exit");
                User.Tap("buttonLogin");
                app.WaitFor("jane.doe@example.com");
                User.Button("OK");
                User.Menu("home");

                User.Menu("menu_restore");
                app.WaitFor("#emailDeveloperEmail \"jane.doe@example.com\"");
                User.Type("emailDeveloperEmail", "");
                User.Menu("SendEmail");
                Assert.Contains("Please enter a valid email address", app.Screen);
                Assert.Empty(Activities.OutsideIntents);

                User.Type("emailDeveloperEmail", "jane.doe@example.com");
                User.Menu("SendSelectObdData");
                User.Item("lvSavedData", 1);
                app.WaitFor("== EmailDeveloperActivity ==");
                User.Menu("SendEmail");
                string mail = Activities.OutsideIntents.Single().ToString();
                Assert.Contains("Intent { android.intent.action.SEND ", mail);
                Assert.Contains("android.intent.extra.EMAIL=[support@cynotec.com]", mail);
                Assert.Contains("android.intent.extra.SUBJECT=OBD Now feedback", mail);
                Assert.Contains("android.intent.extra.STREAM=" + new System.Uri(Path.Combine(Folder(app), "OBD1.txt")).AbsoluteUri, mail);
            }
            finally
            {
                SignInStandIn.Email = null;
                Host.HttpHost = "127.0.0.1";
            }
        }

        [Fact]
        public void TheUserGuideIsCopiedToStorageAndOpenedAsAPdf()
        {
            using var app = WithFiles();
            User.Menu("menu_gamification");
            var view = Regex.Match(Activities.OutsideIntents.Single().ToString(), "Intent \\{ android.intent.action.VIEW data=(\\S+) type=application/pdf }");
            Assert.True(view.Success);
            string guide = new System.Uri(view.Groups[1].Value).LocalPath;
            Assert.Equal("OBDNow_UserGuide.pdf", Path.GetFileName(guide));
            Assert.StartsWith("%PDF-", File.ReadAllText(guide));
        }
    }
}
