// Stand-in for the phone's Bluetooth surroundings (host-only API): the radio, and the adapters paired with the phone, each reaching an ELM327 stand-in on a loopback TCP port.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.StandIn
{
    /// <summary>How a paired adapter talks: classic Bluetooth (RFCOMM, serial port profile) or Bluetooth LE (GATT).</summary>
    public enum BluetoothKind
    {
        Classic,
        Le,
    }

    /// <summary>An adapter paired with the phone: name and MAC address as Android lists them, its kind, and the loopback
    /// port of the ELM327 stand-in that it carries the bytes to.</summary>
    public sealed class PairedDevice
    {
        public PairedDevice(string name, string address, BluetoothKind kind, int port)
        {
            Name = name;
            Address = address.ToUpperInvariant();
            Kind = kind;
            Port = port;
        }

        public string Name { get; }

        public string Address { get; }

        public BluetoothKind Kind { get; }

        /// <summary>Loopback TCP port of the ELM327 stand-in (127.0.0.1).</summary>
        public int Port { get; set; }

        /// <summary>Bluetooth LE: the Device Information service's manufacturer name (characteristic 2A29).</summary>
        public string Manufacturer { get; set; } = "OBD Now stand-in";

        /// <summary>Bluetooth LE: the Device Information service's model number (characteristic 2A24).</summary>
        public string Model { get; set; } = "BLE UART";
    }

    /// <summary>The Bluetooth setting of the host: set by the Launcher and by tests before the app connects.</summary>
    public static class Bluetooth
    {
        static readonly List<PairedDevice> devices = new List<PairedDevice>();

        /// <summary>Whether the phone's Bluetooth radio is on (BluetoothAdapter.State; Enable/Disable change it).</summary>
        public static bool RadioOn { get; set; } = true;

        /// <summary>The paired (bonded) devices, in the order they were paired.</summary>
        public static IReadOnlyList<PairedDevice> Devices
        {
            get { lock (devices) return devices.ToList(); }
        }

        /// <summary>Pairs an adapter (replacing one paired before under the same address) and returns it.</summary>
        public static PairedDevice Pair(string name, string address, BluetoothKind kind, int port)
        {
            var device = new PairedDevice(name, address, kind, port);
            lock (devices)
            {
                devices.RemoveAll(d => d.Address == device.Address);
                devices.Add(device);
            }
            return device;
        }

        public static void Unpair(string address)
        {
            lock (devices)
            {
                devices.RemoveAll(d => string.Equals(d.Address, address, StringComparison.OrdinalIgnoreCase));
            }
        }

        internal static PairedDevice Find(string address)
        {
            lock (devices)
            {
                return devices.FirstOrDefault(d => string.Equals(d.Address, address, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
