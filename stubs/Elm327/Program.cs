// Stand-in for an ELM327 v1.5 adapter plugged into a car (see README): listens on a loopback TCP port and answers as the adapter would.
//
// Usage: Elm327 --car <vehicle file> [--port <n>]   (port 0 takes any free port; default 35000, a Wi-Fi adapter's port)
//
// The vehicle file is plain text, one "key values" line each, '#' starting a comment; bytes are hex ("1A F8" or "1AF8").
// Adapter: banner, device (AT@1), identifier (AT@2), voltage (ATRV), protocol (1..C [name]), search on|off,
// linefeeds on|off, silent (never answers), delay MS (the car's time to answer an OBD request).
// Car, per "ecu <id>" section: pid PID bytes [| bytes ...] (given in turn),
// stored / pending / permanent codes (P0133 U0100 ...), freeze PID bytes (PID 02: a code), o2 TID sensor bytes,
// mid MID bytes, mode08 TID bytes, vin, calid, cvn, ecuname, ipt, info IT bytes. cars/example.car documents each key.
using System;
using System.Threading;

namespace Elm327
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string carPath = null;
            int port = 35000;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--car")
                {
                    carPath = args[i + 1];
                }
                else if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
            }
            if (carPath == null || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: Elm327 --car <vehicle file> [--port <n>]");
                return 2;
            }
            using var server = Elm327Server.FromFile(carPath);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            Console.WriteLine($"ELM327 stand-in on 127.0.0.1:{server.Start(port)} (car: {carPath})");
            stop.Wait();
            return 0;
        }
    }
}
