// The start: does the Android host's part for the app (see README): creates the app's [Application], starts its
// MainLauncher activity, runs the UI thread, and takes the user's touches as typed commands, one per line, printing
// the screen after each.
//
// Usage: Launcher [--data <folder>] [--no-network | --internet] [--app <assembly path>] [--car <vehicle file>]
//   --data        the device's data folder (shared preferences, files, external storage); default: android-data beside the program
//   --no-network  ConnectivityManager reports no network
//   --internet    the network reaches the internet (the web sites the app probes answer, from a stand-in on a loopback port)
//   --app         the app to start (default: OBDNow, the app beside the program)
//   --car         starts the ELM327 stand-in for that car on a free loopback port, reachable over Wi-Fi at 127.0.0.1:<port>
//                 and through two paired adapters: "OBDII" (classic Bluetooth) and "OBDBLE" (Bluetooth LE)
using System;
using System.IO;
using System.Reflection;
using Android.StandIn;

namespace Launcher
{
    public static class Program
    {
        const string Help = @"commands (one per line):
  drawer [<n>]            open the navigation drawer (and tap its item n, from 0)
  item <list-id> <n>      tap item n of a list (ListView, RecyclerView) or choose it in a spinner
  tap <id-or-text>        tap the view with that id name, or showing that text
  menu <id-or-title>      choose an options-menu item (menu home: the action bar's home button)
  type <id> <text>        type a text into a field
  button <text>           press a dialog button
  back                    the back key
  wait <ms>               let the app run a while
  screen                  print the screen
  png <folder>            save the SkiaSharp views as PNG pictures
  help                    this text
  quit                    stop";

        public static int Main(string[] args)
        {
            string app = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data" when i + 1 < args.Length:
                        Host.DataFolder = Path.GetFullPath(args[++i]);
                        break;
                    case "--app" when i + 1 < args.Length:
                        app = Path.GetFullPath(args[++i]);
                        break;
                    case "--no-network":
                        Host.NetworkAvailable = false;
                        break;
                    case "--internet":
                        Host.HttpHost = "127.0.0.1:" + new WebSiteStandIn().Start();
                        break;
                    case "--car" when i + 1 < args.Length:
                        var adapter = Elm327.Elm327Server.FromFile(args[++i]);
                        int port = adapter.Start();
                        Bluetooth.Pair("OBDII", "00:1D:A5:00:00:01", BluetoothKind.Classic, port);
                        Bluetooth.Pair("OBDBLE", "00:1D:A5:00:00:02", BluetoothKind.Le, port);
                        Console.WriteLine("ELM327 stand-in: Wi-Fi 127.0.0.1:" + port + ", Bluetooth \"OBDII\", Bluetooth LE \"OBDBLE\"");
                        break;
                    default:
                        Console.Error.WriteLine("usage: Launcher [--data <folder>] [--no-network | --internet] [--app <assembly path>] [--car <vehicle file>]");
                        return 2;
                }
            }
            var assembly = app != null ? Assembly.LoadFrom(app) : Assembly.Load("OBDNow");
            Console.WriteLine("data folder: " + Host.DataFolder);
            // the internet time servers and the vendor's licence server stand at this machine; the app's settings point there
            Host.PackageName = assembly.GetType("com.cynotec.OBDNow.Resource")?.Namespace ?? Host.PackageName;
            SharedPreferences.Default.Edit().PutString("pref_time_servers", "127.0.0.1:" + new TimeServerStandIn().Start())
                .PutString("pref_licence_server", "http://127.0.0.1:" + new LicenceServerStandIn().Start()).Commit();
            try
            {
                Host.Launch(assembly);
            }
            catch (Exception e)
            {
                Console.WriteLine("! the app did not start: " + e.Message);
            }
            PrintScreen();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                string rest = words.Length > 1 ? words[1].Trim() : "";
                try
                {
                    switch (words[0].ToLowerInvariant())
                    {
                        case "quit":
                        case "exit":
                            Environment.Exit(0);
                            return 0;
                        case "help":
                            Console.WriteLine(Help);
                            continue;
                        case "screen":
                            break;
                        case "drawer" when rest.Length == 0:
                            User.Menu("home");
                            break;
                        case "drawer":
                            User.Drawer(int.Parse(rest));
                            break;
                        case "item":
                            var item = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            User.Item(item[0], int.Parse(item[1]));
                            break;
                        case "tap":
                            User.Tap(rest);
                            break;
                        case "menu":
                            User.Menu(rest);
                            break;
                        case "type":
                            var field = rest.Split(' ', 2);
                            User.Type(field[0], field.Length > 1 ? field[1] : "");
                            break;
                        case "button":
                            User.Button(rest);
                            break;
                        case "back":
                            User.Back();
                            break;
                        case "wait":
                            Host.Wait(int.Parse(rest));
                            break;
                        case "png":
                            foreach (var file in Screen.SavePngs(rest.Length > 0 ? rest : "."))
                            {
                                Console.WriteLine("saved " + file);
                            }
                            continue;
                        default:
                            Console.WriteLine("! unknown command (help lists them)");
                            continue;
                    }
                }
                catch (Exception e) when (e is InvalidOperationException || e is TimeoutException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine("! " + e.Message);
                }
                PrintScreen();
            }
            // as Android ends the app's process: the app's own threads (a connection still reading) end with it
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Prints the screen; what went wrong on the way (the app crashed meanwhile, the UI thread is stuck) is said instead.</summary>
        static void PrintScreen()
        {
            try
            {
                Screen.Print();
            }
            catch (Exception e) when (e is InvalidOperationException || e is TimeoutException)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
    }
}
