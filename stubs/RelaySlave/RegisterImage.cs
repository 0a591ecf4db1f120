// Stand-in for the protection relay's register memory: the bank of 16-bit Modbus holding
// registers that the relay stand-in (ModbusSlave) reads and writes, loaded from a register image
// file that ships with the sample relay model.
//
// Register image format (plain text, one entry a line):
//   # comment                     everything after '#' outside quotes is ignored
//   <address>: <value> <value> ...  registers from <address> on, one value each
//   wifi <address>                the register at <address> is the relay's WiFi protocol flag
//   password <address>            the registers from <address> on hold the relay's password: a write
//                                 there is refused (and stores nothing) unless it carries them
//   records <index> <read> <base> <size> <step>
//                                 a read at <read> is served from <base> + <size> * v, v being the
//                                 value of the register <index> (the record the index last written
//                                 selects), which then moves on by <step>
//   store <address>               a write at <address> is stored at the address that its first two
//                                 registers carry (high word first), not at <address>
// Addresses and values are decimal or 0x hex, values 0..65535. A value written v*n stands for n
// registers holding v. A quoted "text" fills registers with its characters, two per register,
// first character in the high byte; an odd length leaves the last low byte 0.
// Only the registers the image lists exist; any other address is outside the image.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RelaySlave
{
    public class RegisterImage
    {
        #region Fields

        private readonly Dictionary<int, ushort> _Registers = new Dictionary<int, ushort>();
        private readonly List<int> _Passwords = new List<int>();
        private readonly Dictionary<int, int[]> _Records = new Dictionary<int, int[]>();
        private readonly List<int> _Stores = new List<int>();
        private readonly object _Lock = new object();

        #endregion

        #region Properties

        /// <summary>
        /// Address of the WiFi protocol flag, when the image names one.
        /// </summary>
        public int? WifiFlagAddress { get; private set; }

        /// <summary>
        /// True while the WiFi protocol flag holds 1: the relay then escapes its TCP replies.
        /// </summary>
        public bool EscapeReplies
        {
            get
            {
                ushort[] flag;
                return WifiFlagAddress.HasValue && TryRead(WifiFlagAddress.Value, 1, out flag) && flag[0] == 1;
            }
        }

        public int Count
        {
            get { lock (_Lock) { return _Registers.Count; } }
        }

        #endregion

        #region Load

        public static RegisterImage Load(string path)
        {
            var image = new RegisterImage();
            var lineNumber = 0;

            foreach (var line in File.ReadAllLines(path))
            {
                lineNumber++;
                var tokens = Tokenize(StripComment(line));
                if (tokens.Count == 0) continue;

                try
                {
                    if (tokens[0] == "wifi")
                    {
                        image.WifiFlagAddress = ParseNumber(tokens[1]);
                        continue;
                    }
                    if (tokens[0] == "password")
                    {
                        image._Passwords.Add(ParseNumber(tokens[1]));
                        continue;
                    }
                    if (tokens[0] == "records")
                    {
                        image._Records[ParseNumber(tokens[2])] = new[] { ParseNumber(tokens[1]), ParseNumber(tokens[3]), ParseNumber(tokens[4]), ParseNumber(tokens[5]) };
                        continue;
                    }
                    if (tokens[0] == "store")
                    {
                        image._Stores.Add(ParseNumber(tokens[1]));
                        continue;
                    }

                    if (!tokens[0].EndsWith(":")) throw new FormatException("address must end with ':'");
                    var address = ParseNumber(tokens[0].TrimEnd(':'));

                    for (var i = 1; i < tokens.Count; i++)
                    {
                        foreach (var value in ParseValue(tokens[i]))
                        {
                            if (address > 0xFFFF) throw new FormatException("address beyond 65535");
                            image._Registers[address] = value;
                            address++;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(string.Format("{0}:{1}: {2}", path, lineNumber, e.Message), e);
                }
            }
            return image;
        }

        private static string StripComment(string line)
        {
            var inQuotes = false;
            for (var i = 0; i < line.Length; i++)
            {
                if (line[i] == '"') inQuotes = !inQuotes;
                if (line[i] == '#' && !inQuotes) return line.Substring(0, i);
            }
            return line;
        }

        private static List<string> Tokenize(string line)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            var inQuotes = false;

            foreach (var ch in line)
            {
                if (ch == '"') inQuotes = !inQuotes;
                if (char.IsWhiteSpace(ch) && !inQuotes)
                {
                    if (current.Length > 0) tokens.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(ch);
                }
            }
            if (current.Length > 0) tokens.Add(current.ToString());
            return tokens;
        }

        private static IEnumerable<ushort> ParseValue(string token)
        {
            var values = new List<ushort>();

            if (token.StartsWith("\""))
            {
                if (token.Length < 2 || !token.EndsWith("\"")) throw new FormatException("unclosed text " + token);
                var bytes = Encoding.ASCII.GetBytes(token.Substring(1, token.Length - 2));
                for (var i = 0; i < bytes.Length; i += 2)
                {
                    var low = i + 1 < bytes.Length ? bytes[i + 1] : (byte)0;
                    values.Add((ushort)((bytes[i] << 8) | low));
                }
                return values;
            }

            var parts = token.Split('*');
            var value = ParseNumber(parts[0]);
            var repeat = parts.Length > 1 ? ParseNumber(parts[1]) : 1;
            if (value > 0xFFFF) throw new FormatException("value beyond 65535: " + token);
            for (var i = 0; i < repeat; i++) values.Add((ushort)value);
            return values;
        }

        private static int ParseNumber(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return int.Parse(text, NumberStyles.None, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Access

        /// <summary>
        /// Reads count registers from address on. False when any of them is outside the image.
        /// </summary>
        public bool TryRead(int address, int count, out ushort[] values)
        {
            values = new ushort[count];
            lock (_Lock)
            {
                for (var i = 0; i < count; i++)
                {
                    if (!_Registers.TryGetValue(address + i, out values[i])) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads as the relay answers a read request: a read at a records address is served from
        /// the record that its index selects, and the index moves on.
        /// </summary>
        public bool TryServe(int address, int count, out ushort[] values)
        {
            int[] records;
            lock (_Lock)
            {
                if (_Records.TryGetValue(address, out records) && TryRead(records[0], 1, out values))
                {
                    _Registers[records[0]] = (ushort)(values[0] + records[3]);
                    address = records[1] + records[2] * values[0];
                }
                return TryRead(address, count, out values);
            }
        }

        /// <summary>
        /// Writes the values from address on. Nothing is written when any register is outside the
        /// image, or when a password write does not carry the password.
        /// </summary>
        public bool TryWrite(int address, ushort[] values)
        {
            lock (_Lock)
            {
                ushort[] held;
                if (_Passwords.Contains(address))
                    return TryRead(address, values.Length, out held) && held.SequenceEqual(values);
                if (_Stores.Contains(address) && values.Length > 1)
                    address = (values[0] << 16) | values[1];
                for (var i = 0; i < values.Length; i++)
                {
                    if (!_Registers.ContainsKey(address + i)) return false;
                }
                for (var i = 0; i < values.Length; i++)
                {
                    _Registers[address + i] = values[i];
                }
            }
            return true;
        }

        #endregion
    }
}
