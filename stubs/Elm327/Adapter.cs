// Stand-in for the ELM327 interpreter chip: AT commands, the adapter's settings, and OBD answers laid out as the chip shows them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Elm327
{
    /// <summary>One ELM327 adapter on a car: Execute takes a command line and gives the text the adapter sends back, prompt included.</summary>
    internal sealed class Adapter
    {
        private static readonly string[] ProtocolNames =
        {
            "AUTO", "SAE J1850 PWM", "SAE J1850 VPW", "ISO 9141-2", "ISO 14230-4 (KWP 5BAUD)", "ISO 14230-4 (KWP FAST)",
            "ISO 15765-4 (CAN 11/500)", "ISO 15765-4 (CAN 29/500)", "ISO 15765-4 (CAN 11/250)", "ISO 15765-4 (CAN 29/250)",
            "SAE J1939 (CAN 29/250)", "USER1 (CAN 11/125)", "USER2 (CAN 11/50)"
        };

        // Commands answered "OK" that change nothing the stand-in shows, and the version of the chip that brought them.
        private static readonly (string Pattern, double Version)[] Quiet =
        {
            ("AT[012]", 1.2), ("ST[0-9A-F]{2}", 1.0), ("M[01]", 1.0), ("CFC[01]", 1.0), ("SR[0-9A-F]{2}", 1.0), ("R[01]", 1.0),
            ("AL", 1.0), ("NL", 1.0), ("V[01]", 1.0), ("IB(10|96)", 1.0), ("KW[01]", 1.2), ("IIA[0-9A-F]{2}", 1.0),
            ("WM([0-9A-F]{2}){3,6}", 1.0), ("SW[0-9A-F]{2}", 1.0), ("FCSH[0-9A-F]{3}", 1.1), ("FCSD([0-9A-F]{2}){1,5}", 1.1),
            ("FCSM[0-2]", 1.1), ("PC", 1.0), ("CEA([0-9A-F]{2})?", 1.4), ("CSM[01]", 1.4), ("PB[0-9A-F]{4}", 1.4), ("BI", 1.0),
            ("CP[0-9A-F]{2}", 1.0), ("CF[0-9A-F]{3}", 1.0), ("CM[0-9A-F]{3}", 1.0)
        };

        private readonly Car car;
        private readonly double version;
        private bool echo, linefeeds, spaces, headers, autoFormat, showLength;
        private char protocol, storedProtocol, preferred, found;
        private bool opened;
        private string header, filter;
        private string last = string.Empty;

        public Adapter(Car car)
        {
            this.car = car;
            var match = Regex.Match(car.Banner, @"v(\d+\.\d+)");
            version = match.Success ? double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 1.5;
            storedProtocol = car.Search ? '0' : car.Protocol;
            Reset();
        }

        private string Eol => linefeeds ? "\r\n" : "\r";

        private void Reset()
        {
            echo = true;
            linefeeds = car.Linefeeds;
            spaces = true;
            headers = false;
            autoFormat = true;
            showLength = false;
            protocol = storedProtocol;
            preferred = '\0';
            found = '\0';
            opened = false;
            header = null;
            filter = null;
        }

        /// <summary>The adapter's whole reply to one command line (without its \r): echo, answer lines, blank line and prompt.</summary>
        public string Execute(string line)
        {
            var output = new StringBuilder();
            if (echo)
            {
                output.Append(line).Append(Eol);
            }
            string command = line.Replace(" ", "").ToUpperInvariant();
            if (command.Length == 0)
            {
                command = last;
            }
            last = command;
            var answer = command.StartsWith("AT") ? At(command.Substring(2)) : Obd(command);
            foreach (string each in answer)
            {
                output.Append(each).Append(Eol);
            }
            return output.Append(Eol).Append('>').ToString();
        }

        private IEnumerable<string> At(string command)
        {
            string arg;
            switch (command)
            {
                case "Z":
                case "WS":
                    Reset();
                    return new[] { string.Empty, car.Banner };
                case "D":
                    Reset();
                    return Ok();
                case "I":
                    return new[] { car.Banner };
                case "@1":
                    return new[] { car.Device };
                case "@2" when version >= 1.3:
                    return new[] { car.Identifier ?? "?" };
                case "E0": case "E1":
                    echo = command[1] == '1';
                    return Ok();
                case "L0": case "L1":
                    linefeeds = command[1] == '1';
                    return Ok();
                case "S0" when version >= 1.3:
                case "S1" when version >= 1.3:
                    spaces = command[1] == '1';
                    return Ok();
                case "H0": case "H1":
                    headers = command[1] == '1';
                    return Ok();
                case "CAF0": case "CAF1":
                    autoFormat = command[3] == '1';
                    return Ok();
                case "D0" when version >= 1.3:
                case "D1" when version >= 1.3:
                    showLength = command[1] == '1';
                    return Ok();
                case "DP":
                    return new[] { DescribeProtocol() };
                case "DPN":
                    return new[] { protocol != '0' ? protocol.ToString() : found != '\0' ? "A" + found : preferred != '\0' ? "A" + preferred : "0" };
                case "RV":
                    return new[] { car.Voltage + "V" };
                case "AR":
                case "CRA":
                    filter = null;
                    return Ok();
            }
            if (command.StartsWith("@3") && version >= 1.3)
            {
                car.Identifier = command.Substring(2);
                return Ok();
            }
            if ((command.StartsWith("SP") || command.StartsWith("TP")) && Regex.IsMatch(arg = command.Substring(2), "^(A?[0-9A-C]|00)$"))
            {
                protocol = arg.Length == 2 || arg == "0" ? '0' : arg[0];
                preferred = arg[0] == 'A' ? arg[1] : '\0';
                found = '\0';
                opened = false;
                if (command[0] == 'S')
                {
                    storedProtocol = protocol;
                }
                return Ok();
            }
            if (command.StartsWith("SH") && Regex.IsMatch(arg = command.Substring(2), "^([0-9A-F]{3}|[0-9A-F]{6}|[0-9A-F]{8})$"))
            {
                header = arg;
                return Ok();
            }
            if (command.StartsWith("CRA") && Regex.IsMatch(arg = command.Substring(3), "^([0-9A-FX]{3}|[0-9A-FX]{8})$"))
            {
                filter = arg;
                return Ok();
            }
            return Quiet.Any(q => version >= q.Version && Regex.IsMatch(command, "^(" + q.Pattern + ")$")) ? Ok() : new[] { "?" };
        }

        private static string[] Ok() => new[] { "OK" };

        private string DescribeProtocol()
        {
            char current = protocol != '0' ? protocol : found;
            string name = current == car.Protocol && car.ProtocolName != null ? car.ProtocolName
                : current == '\0' ? null : ProtocolNames[Convert.ToInt32(current.ToString(), 16)];
            return protocol != '0' ? name : name == null ? "AUTO" : "AUTO, " + name;
        }

        private IEnumerable<string> Obd(string command)
        {
            int count = int.MaxValue;
            if (command.Length % 2 == 1 && version >= 1.3 && command.Length > 2 && Regex.IsMatch(command, "^[0-9A-F]+$"))
            {
                count = Convert.ToInt32(command.Substring(command.Length - 1), 16);
                command = command.Substring(0, command.Length - 1);
            }
            if (command.Length == 0 || command.Length % 2 == 1 || command.Length > 16 || !Regex.IsMatch(command, "^[0-9A-F]+$") || count < 1)
            {
                return new[] { "?" };
            }
            var lines = new List<string>();
            if (protocol == '0' && found == '\0')
            {
                lines.Add("SEARCHING...");
                found = car.Protocol;
            }
            else if (protocol != '0' && protocol != car.Protocol)
            {
                bool can = Car.IsCanProtocol(protocol);
                bool sameSpeed = can && car.IsCan && (protocol - '6') / 2 == (car.Protocol - '6') / 2;
                lines.Add(protocol >= '3' && protocol <= '5' ? "BUS INIT: ...ERROR" : can && !sameSpeed ? "CAN ERROR" : "NO DATA");
                return lines;
            }
            else if (!opened && car.Protocol >= '3' && car.Protocol <= '5')
            {
                lines.Add("BUS INIT: ...OK");
            }
            opened = true;
            if (car.Delay > 0)
            {
                // the request goes out on the bus and the car's ECUs take their time to answer
                Thread.Sleep(car.Delay);
            }
            byte[] request = Car.Hex(command);
            int answers = 0;
            foreach (var ecu in car.Ecus.Where(Addressed))
            {
                foreach (var message in ecu.Answer(request, car.IsCan))
                {
                    if (answers++ < count)
                    {
                        lines.AddRange(car.IsCan ? CanLines(ecu.Id, message) : Lines(ecu.Id, message));
                    }
                }
            }
            if (answers == 0)
            {
                lines.Add("NO DATA");
            }
            return lines;
        }

        /// <summary>Whether an ECU hears the request (the ATSH header addresses it or all) and the adapter shows its reply (ATCRA).</summary>
        private bool Addressed(Ecu ecu)
        {
            if (filter != null && (filter.Length != ecu.Id.Length || filter.Where((c, i) => c != 'X' && c != ecu.Id[i]).Any()))
            {
                return false;
            }
            if (header == null || !car.IsCan)
            {
                return true;
            }
            if (ecu.Id.Length == 3)
            {
                return header == "7DF" || header.Length == 3 && Convert.ToInt32(header, 16) + 8 == Convert.ToInt32(ecu.Id, 16);
            }
            string target = header.Substring(header.Length - 4);
            return target == "33F1" || target == ecu.Id.Substring(6) + "F1";
        }

        private string Bytes(IEnumerable<byte> bytes)
        {
            return string.Join(spaces ? " " : "", bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>A message on ISO 15765 CAN: a single frame, or a first frame and consecutive frames; PCI bytes and ids as the settings show them.</summary>
        private IEnumerable<string> CanLines(string id, byte[] message)
        {
            var frames = new List<byte[]>();
            if (message.Length <= 7)
            {
                frames.Add(new[] { (byte)message.Length }.Concat(message).ToArray());
            }
            else
            {
                frames.Add(new[] { (byte)(0x10 | message.Length >> 8), (byte)message.Length }.Concat(message.Take(6)).ToArray());
                for (int i = 6, n = 1; i < message.Length; i += 7, n++)
                {
                    frames.Add(new[] { (byte)(0x20 | n & 0x0F) }.Concat(message.Skip(i).Take(7)).ToArray());
                }
            }
            if (!headers && autoFormat)
            {
                if (frames.Count == 1)
                {
                    return new[] { Bytes(message) };
                }
                var lines = new List<string> { message.Length.ToString("X3") };
                lines.AddRange(frames.Select((f, n) => (n & 0x0F).ToString("X") + (spaces ? ": " : ":") + Bytes(f.Skip(n == 0 ? 2 : 1))));
                return lines;
            }
            string shownId = id.Length == 3 || spaces == false ? id : string.Join(" ", Enumerable.Range(0, 4).Select(i => id.Substring(i * 2, 2)));
            return frames.Select(f => (headers ? shownId + (spaces ? " " : "") + (showLength ? f.Length + (spaces ? " " : "") : "") : "") + Bytes(f));
        }

        /// <summary>A message on J1850 or ISO 9141 / 14230: with headers, the 3 header bytes and the check byte (J1850 CRC or ISO sum).</summary>
        private IEnumerable<string> Lines(string id, byte[] message)
        {
            if (!headers)
            {
                return new[] { Bytes(message) };
            }
            byte address = byte.Parse(id, NumberStyles.HexNumber);
            byte first = car.Protocol == '1' ? (byte)0x41 : car.Protocol == '2' || car.Protocol == '3' ? (byte)0x48 : (byte)(0x80 | message.Length);
            byte second = car.Protocol >= '4' ? (byte)0xF1 : (byte)0x6B;
            var frame = new[] { first, second, address }.Concat(message).ToList();
            frame.Add(car.Protocol <= '2' ? Crc(frame) : (byte)frame.Sum(b => b));
            return new[] { Bytes(frame) };
        }

        private static byte Crc(IEnumerable<byte> bytes)
        {
            int crc = 0xFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x80) != 0 ? (crc << 1) ^ 0x1D : crc << 1;
                }
                crc &= 0xFF;
            }
            return (byte)~crc;
        }
    }
}
