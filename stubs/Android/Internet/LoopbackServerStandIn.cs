// Shared part of the internet stand-ins that speak plain TCP (time servers, web sites): a server on a free loopback port
// that takes one caller at a time, answers it and hangs up.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Android.StandIn
{
    public abstract class LoopbackServerStandIn : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        /// <summary>Starts listening on a free loopback port and returns it.</summary>
        public int Start()
        {
            listener.Start();
            new Thread(Serve) { Name = GetType().Name, IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Answers one caller on its stream.</summary>
        protected abstract void Answer(Stream stream);

        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient caller = listener.AcceptTcpClient())
                    {
                        try
                        {
                            Answer(caller.GetStream());
                        }
                        catch (IOException)
                        {
                            // the caller went away
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
            catch (InvalidOperationException)
            {
                // stopped before the listener was waited on
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
