// Stand-in for a Wi-Fi ELM327 adapter: the adapter reached over TCP on a loopback port, for the program and for tests in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Elm327
{
    /// <summary>
    /// An ELM327 on a car, listening on 127.0.0.1. Clients may connect one after another; the adapter's settings and
    /// the car's state (cleared codes, values given in turn) last across connections, as on a real adapter.
    /// </summary>
    public sealed class Elm327Server : IDisposable
    {
        private readonly Car car;
        private readonly Adapter adapter;
        private readonly List<string> commands = new List<string>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;

        /// <summary>An adapter on the car the vehicle file's text describes.</summary>
        public Elm327Server(string carText)
        {
            car = Car.Parse(carText);
            adapter = new Adapter(car);
        }

        /// <summary>An adapter on the car described by the vehicle file at path.</summary>
        public static Elm327Server FromFile(string path)
        {
            return new Elm327Server(File.ReadAllText(path));
        }

        /// <summary>The loopback port it listens on (after Start).</summary>
        public int Port { get; private set; }

        /// <summary>The command lines received so far, in order, as sent (without the \r).</summary>
        public IReadOnlyList<string> Commands
        {
            get
            {
                lock (commands)
                {
                    return commands.ToArray();
                }
            }
        }

        /// <summary>Starts listening on 127.0.0.1:port (0: any free port) and gives the port taken.</summary>
        public int Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "Elm327 accept" }.Start();
            return Port;
        }

        /// <summary>Stops listening and drops the connected clients.</summary>
        public void Stop()
        {
            listener?.Stop();
            lock (clients)
            {
                foreach (var client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "Elm327 client" }.Start();
                }
            }
            catch (SocketException)
            {
                // Stop closed the listener.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // Stop came before the listener was waited on.
            }
        }

        /// <summary>Reads command lines ended by \r (\n and NUL are ignored, as the chip does) and writes the adapter's replies.</summary>
        private void Serve(TcpClient client)
        {
            var line = new StringBuilder();
            var buffer = new byte[1024];
            try
            {
                var stream = client.GetStream();
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        char c = (char)buffer[i];
                        if (c != '\r')
                        {
                            if (c != '\n' && c != '\0')
                            {
                                line.Append(c);
                            }
                            continue;
                        }
                        string command = line.ToString();
                        line.Clear();
                        lock (commands)
                        {
                            commands.Add(command);
                        }
                        if (car.Silent)
                        {
                            continue;
                        }
                        string reply;
                        lock (adapter)
                        {
                            reply = adapter.Execute(command);
                        }
                        byte[] bytes = Encoding.ASCII.GetBytes(reply);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }
    }
}
