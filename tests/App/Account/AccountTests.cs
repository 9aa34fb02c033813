using System;
using System.IO;
using System.Linq;
using Android.StandIn;
using com.cynotec.OBDIIAndroid;
using Xunit;
using User = Android.StandIn.User;

namespace OBDNow.Tests.App.Account
{
    // Sign-in, trial, subscription, the About dialog and analytics, from the main menu; the network reaches the internet
    // (the connectivity probe, the time servers and the licence server stand at this machine)
    [Collection("Android host")]
    public sealed class AccountTests : IDisposable
    {
        readonly AppHarness app = new AppHarness();
        readonly WebSiteStandIn web = new WebSiteStandIn();
        readonly TimeServerStandIn timeServer = new TimeServerStandIn();
        readonly LicenceServerStandIn licenceServer = new LicenceServerStandIn();

        public AccountTests()
        {
            Host.HttpHost = "127.0.0.1:" + web.Start();
            app.SetPreference("pref_time_servers", "127.0.0.1:" + timeServer.Start());
            app.SetPreference("pref_licence_server", "http://127.0.0.1:" + licenceServer.Start());
        }

        public void Dispose()
        {
            app.Dispose();
            Host.HttpHost = "127.0.0.1";
            SignInStandIn.Email = SignInStandIn.Name = null;
            BillingStandIn.ClearPurchasesForTest();
            web.Dispose();
            timeServer.Dispose();
            licenceServer.Dispose();
        }

        string Preference(string key) => SharedPreferences.Default.GetString(key, null);

        // Exit -> Google sign-in; with no e-mail saved yet
        void SignIn(string email)
        {
            SignInStandIn.Email = email;
            User.Menu("menu_exit");
            User.Tap("buttonLogin");
        }

        [Fact]
        public void SignInSavesTheAccountsEmailAndTheResumeCheckAsksTheLicenceServer()
        {
            app.Launch(ConnectionType.Bluetooth);
            SignIn("jane.doe@example.com");
            app.WaitFor("jane.doe@example.com");
            User.Button("OK");
            Assert.NotNull(Preference("pref_account_hash"));
            Assert.DoesNotContain("jane.doe", File.ReadAllText(Directory.GetFiles(Path.Combine(app.DataFolder, "shared_prefs")).Single()));
            User.Menu("home");
            app.Until(() => licenceServer.Requests.Contains("/obdnow/api/account"), "the licence check on resume");
            app.Until(() => Screen.Toasts.Any(t => t.StartsWith("The licence server refuses")), "the refusal said");
            User.Menu("menu_exit");
            app.WaitFor("== SubscriptionActivity ==");
        }

        [Fact]
        public void SignInWithNoAccountIsCancelled()
        {
            app.Launch(ConnectionType.Bluetooth);
            SignIn(null);
            app.Until(() => Screen.Toasts.Contains("Sign-in was not completed."), "the cancelled toast");
            Assert.Null(Preference("pref_account_hash"));
        }

        [Fact]
        public void TrialStartsAtTheTimeServersTimeAndRefusesAfterTheConnectionLimit()
        {
            app.SetPreference("pref_connection_retries", 39);
            app.Launch(ConnectionType.Bluetooth);
            User.Menu("menu_backup");
            User.Tap("buttonProceed");
            app.WaitFor("Trial version");
            User.Button("OK");
            app.WaitFor("== MainActivity ==");
            app.Connect();
            Assert.Equal(40, SharedPreferences.Default.GetInt("pref_connection_retries", 0));
            User.Menu("mode_flash");
            app.Until(() => !app.Engine.IsConnected, "disconnected");
            app.Connect(untilReady: false);
            app.WaitFor("Evaluation expired");
            Assert.False(app.Engine.IsConnected);
        }

        [Fact]
        public void TrialDoesNotStartWithoutATimeServer()
        {
            timeServer.Dispose();
            app.Launch(ConnectionType.Bluetooth);
            User.Menu("menu_backup");
            User.Tap("buttonProceed");
            app.Until(() => Screen.Toasts.Any(t => t.StartsWith("An internet connection is needed")), "the evaluation refused");
            Assert.Null(Preference("pref_evaluation_start"));
        }

        [Fact]
        public void BuyingStaysUnpaidAndTheConnectIsStillRefused()
        {
            app.Launch(ConnectionType.Bluetooth);
            SignIn("jane.doe@example.com");
            app.WaitFor("jane.doe@example.com");
            User.Button("OK");
            User.Menu("home");
            User.Menu("menu_exit");
            app.WaitFor("obdnow.v2.subscription.yearlysub30");
            User.Tap("store_restore_button");
            User.Tap("back_button_store");
            app.WaitFor("== MainActivity ==");
            app.Connect(untilReady: false);
            app.Until(() => Screen.Toasts.Contains(com.cynotec.OBDNow.ResourceStrings.Lookup(29327)), "the gate's refusal");
            Assert.False(app.Engine.IsConnected);
        }

        [Fact]
        public void APurchaseTheLicenceServerRefusesSavesNoSubscription()
        {
            BillingStandIn.SetPurchaseForTest("com.obterel.obdnow.v2.subscription.yearlysub30");
            app.Launch(ConnectionType.Bluetooth);
            SignIn("jane.doe@example.com");
            app.WaitFor("jane.doe@example.com");
            User.Button("OK");
            User.Menu("home");
            User.Menu("menu_exit");
            app.WaitFor("OBDNow Pro (Yearly)");
            User.Tap("store_restore_button");
            app.Until(() => licenceServer.Requests.Contains("/obdnow/api/account") && licenceServer.Requests.Contains("/obdnow/api/verify"), "the purchase checked");
            app.Until(() => !Android.App.Dialog.Shown.Any(), "the purchase's dialog closed");
            Assert.Null(Preference("pref_target_id"));
            User.Tap("back_button_store");
            app.Connect(untilReady: false);
            app.Until(() => Screen.Toasts.Contains(com.cynotec.OBDNow.ResourceStrings.Lookup(29327)), "the gate's refusal");
        }

        [Fact]
        public void AboutShowsTheTrialTimeLeft()
        {
            app.StartTrial();
            app.Launch(ConnectionType.Bluetooth);
            User.Menu("menu_connect_obd");
            app.WaitFor("Trial time left: 2 days 23 h");
        }

        [Fact]
        public void OtherMenuDialogsOpen()
        {
            app.Launch(ConnectionType.Bluetooth);
            foreach (var (item, title, text) in new[]
            {
                ("menu_notice", "Custom OEM PIDs", "Loading the custom OEM PIDs."),
                ("menu_about", "Not allowed", "You asked for more custom PIDs than the scan tool allows."),
                ("menu_legal", "Oil reset complete", "The oil service reminder has been reset."),
            })
            {
                User.Menu(item);
                app.WaitFor("-- dialog \"" + title + "\" --");
                Assert.Contains("#tvText \"" + text + "\"", app.Screen);
                User.Button("OK");
            }
        }

        [Fact]
        public void UsageStatisticsOffTrackNoScreens()
        {
            app.SetPreference("pref_log_usage_stats", false);
            app.Launch(ConnectionType.Bluetooth);
            int before = AppCenterStandIn.Events.Count;
            app.Drawer(3);
            Assert.Equal(before, AppCenterStandIn.Events.Count);
        }

        [Fact]
        public void UsageStatisticsOnTrackTheScreensOpened()
        {
            app.Launch(ConnectionType.Bluetooth);
            int before = AppCenterStandIn.Events.Count;
            app.Drawer(3);
            Assert.Contains(AppCenterStandIn.Events.Skip(before), e => e.Name.StartsWith("Opened ") && e.Properties["Account"] == "Anonymous");
        }
    }
}
