// Stand-in for the car behind an ELM327 adapter: the vehicle file read into ECUs that answer OBD-II requests with the file's raw bytes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Elm327
{
    /// <summary>The car and the adapter's identity, as a vehicle file describes them (format: see cars/example.car).</summary>
    internal sealed class Car
    {
        public string Banner = "ELM327 v1.5";
        public string Device = "OBDII to RS232 Interpreter";
        public string Identifier;
        public string Voltage = "0.0";
        public char Protocol = '6';
        public string ProtocolName;
        public bool Search = true;
        public bool Linefeeds;
        public bool Silent;
        public int Delay;
        public readonly List<Ecu> Ecus = new List<Ecu>();

        public bool IsCan => IsCanProtocol(Protocol);

        public static bool IsCanProtocol(char protocol) => protocol >= '6';

        public static Car Parse(string text)
        {
            var car = new Car();
            var lines = text.Replace("\r", "").Split('\n');
            Ecu ecu = null;
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                int hash = line.IndexOf('#');
                if (hash >= 0)
                {
                    line = line.Substring(0, hash);
                }
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                int space = line.IndexOf(' ');
                string key = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
                string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                try
                {
                    if (car.ReadAdapterLine(key, rest))
                    {
                        continue;
                    }
                    if (key == "ecu")
                    {
                        ecu = new Ecu(rest.Length == 0 ? null : rest.ToUpperInvariant().Replace(" ", ""));
                        car.Ecus.Add(ecu);
                        continue;
                    }
                    if (ecu == null)
                    {
                        ecu = new Ecu(null);
                        car.Ecus.Add(ecu);
                    }
                    ecu.ReadLine(key, rest);
                }
                catch (FormatException ex)
                {
                    throw new FormatException($"vehicle file line {n + 1}: {ex.Message}", ex);
                }
            }
            foreach (var each in car.Ecus)
            {
                each.Id ??= car.IsCan ? (car.Protocol == '7' || car.Protocol == '9' || car.Protocol == 'A' ? "18DAF110" : "7E8") : "10";
                if ((car.Protocol == '7' || car.Protocol == '9' || car.Protocol == 'A') && each.Id.Length == 2)
                {
                    each.Id = "18DAF1" + each.Id;
                }
                int digits = car.IsCan ? (car.Protocol == '7' || car.Protocol == '9' || car.Protocol == 'A' ? 8 : 3) : 2;
                if (each.Id.Length != digits || !each.Id.All(Uri.IsHexDigit))
                {
                    throw new FormatException($"ecu {each.Id}: {digits} hex digits on protocol {car.Protocol}");
                }
            }
            return car;
        }

        private bool ReadAdapterLine(string key, string rest)
        {
            switch (key)
            {
                case "banner": Banner = rest; return true;
                case "device": Device = rest; return true;
                case "identifier": Identifier = rest; return true;
                case "voltage": Voltage = rest.TrimEnd('V', 'v'); return true;
                case "search": Search = Flag(rest); return true;
                case "linefeeds": Linefeeds = Flag(rest); return true;
                case "silent": Silent = rest.Length == 0 || Flag(rest); return true;
                case "delay": Delay = int.Parse(rest.ToLowerInvariant().Replace("ms", "").Trim()); return true;
                case "protocol":
                    Protocol = char.ToUpperInvariant(rest[0]);
                    if (!"123456789ABC".Contains(Protocol))
                    {
                        throw new FormatException("protocol is 1..9 or A..C");
                    }
                    ProtocolName = rest.Length > 1 ? rest.Substring(1).Trim() : null;
                    return true;
            }
            return false;
        }

        private static bool Flag(string value)
        {
            switch (value.ToLowerInvariant())
            {
                case "on": case "yes": case "1": case "true": return true;
                case "off": case "no": case "0": case "false": return false;
            }
            throw new FormatException("expected on or off: " + value);
        }

        /// <summary>Hex bytes, written with or without spaces ("1A F8" or "1AF8").</summary>
        internal static byte[] Hex(string text)
        {
            string digits = text.Replace(" ", "").Replace("\t", "");
            if (digits.Length % 2 != 0)
            {
                throw new FormatException("odd number of hex digits: " + text);
            }
            var bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(digits.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return bytes;
        }

        /// <summary>A trouble code such as P0133 or U0100 in its two-byte form.</summary>
        internal static byte[] Dtc(string code)
        {
            int system = "PCBU".IndexOf(char.ToUpperInvariant(code[0]));
            if (code.Length != 5 || system < 0 || code[1] < '0' || code[1] > '3')
            {
                throw new FormatException("not a trouble code: " + code);
            }
            int value = (system << 14) | ((code[1] - '0') << 12) | int.Parse(code.Substring(2), NumberStyles.HexNumber);
            return new[] { (byte)(value >> 8), (byte)value };
        }
    }

    /// <summary>One control unit of the car: answers a request with its messages (service byte first), none if it has nothing.</summary>
    internal sealed class Ecu
    {
        public string Id;
        private readonly Dictionary<byte, List<byte[]>> pids = new Dictionary<byte, List<byte[]>>();
        private readonly Dictionary<byte, int> turns = new Dictionary<byte, int>();
        private readonly List<byte[]> stored = new List<byte[]>();
        private readonly List<byte[]> pending = new List<byte[]>();
        private readonly List<byte[]> permanent = new List<byte[]>();
        private readonly Dictionary<byte, byte[]> freeze = new Dictionary<byte, byte[]>();
        private readonly List<byte[]> o2 = new List<byte[]>();
        private readonly List<byte[]> monitors = new List<byte[]>();
        private readonly Dictionary<byte, byte[]> mode08 = new Dictionary<byte, byte[]>();
        private readonly SortedDictionary<byte, List<byte>> info = new SortedDictionary<byte, List<byte>>();

        public Ecu(string id)
        {
            Id = id;
        }

        internal void ReadLine(string key, string rest)
        {
            string[] words = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            switch (key)
            {
                case "pid":
                    pids[Car.Hex(words[0])[0]] = rest.Substring(words[0].Length).Split('|').Select(Car.Hex).ToList();
                    break;
                case "stored":
                    stored.AddRange(words.Select(Car.Dtc));
                    break;
                case "pending":
                    pending.AddRange(words.Select(Car.Dtc));
                    break;
                case "permanent":
                    permanent.AddRange(words.Select(Car.Dtc));
                    break;
                case "freeze":
                    byte pid = Car.Hex(words[0])[0];
                    freeze[pid] = pid == 2 && words.Length == 2 && char.IsLetter(words[1][0]) ? Car.Dtc(words[1]) : Car.Hex(rest.Substring(words[0].Length));
                    break;
                case "o2":
                case "mid":
                    (key == "o2" ? o2 : monitors).Add(Car.Hex(rest));
                    break;
                case "mode08":
                    mode08[Car.Hex(words[0])[0]] = Car.Hex(rest.Substring(words[0].Length));
                    break;
                case "vin":
                    info[2] = new List<byte> { 1 };
                    info[2].AddRange(Encoding.ASCII.GetBytes(rest));
                    break;
                case "calid":
                    AddItem(4, Padded(Encoding.ASCII.GetBytes(rest), 16));
                    break;
                case "cvn":
                    AddItem(6, Car.Hex(rest));
                    break;
                case "ipt":
                    byte[] counters = Car.Hex(rest);
                    info[8] = new List<byte> { (byte)(counters.Length / 2) };
                    info[8].AddRange(counters);
                    break;
                case "ecuname":
                    info[0x0A] = new List<byte> { 1 };
                    info[0x0A].AddRange(Padded(Encoding.ASCII.GetBytes(rest), 20));
                    break;
                case "info":
                    info[Car.Hex(words[0])[0]] = Car.Hex(rest.Substring(words[0].Length)).ToList();
                    break;
                default:
                    throw new FormatException("unknown key: " + key);
            }
        }

        private void AddItem(byte infoType, byte[] item)
        {
            if (!info.TryGetValue(infoType, out var bytes))
            {
                info[infoType] = bytes = new List<byte> { 0 };
            }
            bytes[0]++;
            bytes.AddRange(item);
        }

        private static byte[] Padded(byte[] text, int length)
        {
            Array.Resize(ref text, Math.Max(length, text.Length));
            return text;
        }

        /// <summary>The messages this ECU sends for a request (mode byte first); CAN packs what other protocols split.</summary>
        public List<byte[]> Answer(byte[] request, bool can)
        {
            var messages = new List<byte[]>();
            byte reply = (byte)(request[0] + 0x40);
            byte id = request.Length > 1 ? request[1] : (byte)0;
            byte[] data;
            switch (request[0])
            {
                case 0x01:
                    if (request.Length == 2 && (data = Pid(id)) != null)
                    {
                        messages.Add(Join(new[] { reply, id }, data));
                    }
                    else if (request.Length > 2 && can)
                    {
                        var all = new List<byte> { reply };
                        foreach (byte each in request.Skip(1))
                        {
                            if ((data = Pid(each)) != null)
                            {
                                all.Add(each);
                                all.AddRange(data);
                            }
                        }
                        if (all.Count > 1)
                        {
                            messages.Add(all.ToArray());
                        }
                    }
                    break;
                case 0x02:
                    if ((request.Length == 2 || request.Length == 3 && request[2] == 0)
                        && (freeze.TryGetValue(id, out data) || (data = Bitmap(freeze.Keys, id)) != null))
                    {
                        messages.Add(Join(new[] { reply, id, (byte)0 }, data));
                    }
                    break;
                case 0x03:
                case 0x07:
                case 0x0A:
                    if (request.Length == 1)
                    {
                        var codes = request[0] == 3 ? stored : request[0] == 7 ? pending : permanent;
                        if (can)
                        {
                            messages.Add(Join(new[] { reply, (byte)codes.Count }, codes.SelectMany(c => c).ToArray()));
                        }
                        for (int i = 0; !can && (i < codes.Count || i == 0); i += 3)
                        {
                            messages.Add(Join(new[] { reply }, Padded(codes.Skip(i).Take(3).SelectMany(c => c).ToArray(), 6)));
                        }
                    }
                    break;
                case 0x04:
                    if (request.Length == 1)
                    {
                        stored.Clear();
                        pending.Clear();
                        freeze.Clear();
                        messages.Add(new[] { reply });
                    }
                    break;
                case 0x05:
                    if (request.Length == 2 || request.Length == 3)
                    {
                        var tests = o2.Where(t => t[0] == id && (request.Length == 2 || t[1] == request[2])).ToList();
                        if (tests.Count > 0)
                        {
                            messages.Add(Join(new[] { reply }, tests[0]));
                        }
                        else if ((data = Bitmap(o2.Where(t => request.Length == 2 || t[1] == request[2]).Select(t => t[0]), id)) != null)
                        {
                            messages.Add(Join(new[] { reply, id, request.Length == 3 ? request[2] : (byte)1 }, data));
                        }
                    }
                    break;
                case 0x06:
                    if (request.Length == 2)
                    {
                        var results = monitors.Where(m => m[0] == id).ToList();
                        if (results.Count > 0 && can)
                        {
                            messages.Add(Join(new[] { reply }, results.SelectMany(m => m).ToArray()));
                        }
                        else if (results.Count > 0)
                        {
                            messages.AddRange(results.Select(m => Join(new[] { reply }, m)));
                        }
                        else if ((data = Bitmap(monitors.Select(m => m[0]), id)) != null)
                        {
                            messages.Add(Join(new[] { reply, id }, data));
                        }
                    }
                    break;
                case 0x08:
                    if (request.Length >= 2 && (mode08.TryGetValue(id, out data) || (data = Bitmap(mode08.Keys, id)) != null))
                    {
                        messages.Add(Join(new[] { reply, id }, data));
                    }
                    break;
                case 0x09:
                    if (request.Length == 2)
                    {
                        messages.AddRange(InfoType(id, can));
                    }
                    break;
            }
            return messages;
        }

        /// <summary>Mode 01 data: the file's values in turn, or the supported-PID bitmap of a range.</summary>
        private byte[] Pid(byte pid)
        {
            if (pids.TryGetValue(pid, out var values))
            {
                turns.TryGetValue(pid, out int turn);
                turns[pid] = turn + 1;
                return values[turn % values.Count];
            }
            return Bitmap(pids.Keys, pid, true);
        }

        /// <summary>Mode 09: on CAN one message (count byte and items); elsewhere 4-byte messages numbered from 1, and the message counts.</summary>
        private IEnumerable<byte[]> InfoType(byte infoType, bool can)
        {
            if (can)
            {
                if (info.TryGetValue(infoType, out var bytes))
                {
                    return new[] { Join(new byte[] { 0x49, infoType }, bytes.ToArray()) };
                }
                byte[] bitmap = Bitmap(info.Keys, infoType);
                return bitmap == null ? new byte[0][] : new[] { Join(new byte[] { 0x49, infoType }, bitmap) };
            }
            var counted = info.Keys.Where(k => k % 2 == 0 && k <= 0x0A).Select(k => (byte)(k - 1));
            var chunks = new List<byte[]>();
            if (info.TryGetValue(infoType, out var items))
            {
                var data = items.Skip(1).ToList();
                data.InsertRange(0, new byte[(4 - data.Count % 4) % 4]);
                for (int i = 0; i < data.Count; i += 4)
                {
                    chunks.Add(Join(new byte[] { 0x49, infoType, (byte)(i / 4 + 1) }, data.Skip(i).Take(4).ToArray()));
                }
            }
            else if (counted.Contains(infoType))
            {
                chunks.Add(new byte[] { 0x49, infoType, (byte)InfoType((byte)(infoType + 1), false).Count() });
            }
            else if (Bitmap(info.Keys.Concat(counted), infoType) is byte[] bitmap)
            {
                chunks.Add(Join(new byte[] { 0x49, infoType, 1 }, bitmap));
            }
            return chunks;
        }

        /// <summary>The 4-byte bitmap of the ids supported in range+1..range+0x20 (the last bit: a later range has some); null where the
        /// range is no bitmap or not reached, or the mode has no ids at all (only mode 01 PID 00 is answered by every ECU).</summary>
        private static byte[] Bitmap(IEnumerable<byte> ids, byte range, bool always = false)
        {
            if (range % 0x20 != 0 || range != 0 && !ids.Any(i => i > range) || !always && !ids.Any())
            {
                return null;
            }
            uint bits = 0;
            foreach (byte each in ids)
            {
                if (each > range && each <= range + 0x20)
                {
                    bits |= 1u << (32 - (each - range));
                }
                else if (each > range + 0x20)
                {
                    bits |= 1;
                }
            }
            return new[] { (byte)(bits >> 24), (byte)(bits >> 16), (byte)(bits >> 8), (byte)bits };
        }

        private static byte[] Join(byte[] head, byte[] tail)
        {
            return head.Concat(tail).ToArray();
        }
    }
}
