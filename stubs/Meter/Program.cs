// Stand-in for the hand-held optical power meter, on the far end of a socat pty pair.
// Usage: mono Meter.exe PORT "VERSION" RECORDS
//   PORT     the far end of the pty pair
//   VERSION  the two-byte version reply, e.g. "8C 01" (older family) or "9C 00" (newer family)
//   RECORDS  a text file, one "wavelength power" a line, "----" for a record with no reading
// It echoes each new command byte and answers its repeat: 0x81 with the version, 0x8B with the
// stored block (padded with no-reading records to 39 or 1000), 0x93 with the next record in turn.
// The newer family answers 0x8B and 0x93 at once with no echo, as the program's single polls
// expect (60 s after 0x8B, 100 ms after 0x93); the older family echoes them and answers the repeat.
// It takes the line's time: before each answer it waits as long as the command byte and the
// answer take at 2400 baud, 10 bits a byte, then writes the answer whole.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Meter
{
    static class Program
    {
        static readonly Dictionary<string, byte> Codes = new Dictionary<string, byte>
        {
            { "850", 0x01 }, { "1300", 0x02 }, { "1310", 0x03 }, { "1490", 0x04 }, { "1550", 0x05 }, { "1625", 0x06 }
        };

        static int Main(string[] args)
        {
            byte[] version = args[1].Split(' ').Select(s => Convert.ToByte(s, 16)).ToArray();
            bool isNewType = version[0] == 0x9C || version[0] == 0x9D;
            List<byte[]> records = File.ReadAllLines(args[2]).Where(l => l.Trim().Length > 0)
                .Select(l => Encode(l.Trim(), isNewType)).ToList();
            int stored = isNewType ? 1000 : 39;
            byte[] block = records.Concat(Enumerable.Repeat(Encode("----", isNewType), stored))
                .Take(stored).SelectMany(r => r).ToArray();

            // Mono's FileStream shares one buffer between reads and writes, so each way has its own.
            using (FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (FileStream output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                int pending = -1;
                int next = 0;
                int b;
                while ((b = input.ReadByte()) >= 0)
                {
                    byte[] reply = new byte[0];
                    if (isNewType && (b == 0x8B || b == 0x93))
                        pending = b;
                    if (b != pending)
                    {
                        reply = new[] { (byte)b };
                        pending = b;
                    }
                    else
                    {
                        if (b == 0x81)
                            reply = version;
                        else if (b == 0x8B)
                            reply = block;
                        else if (b == 0x93 && records.Count > 0)
                            reply = records[next++ % records.Count];
                        pending = -1;
                    }
                    Thread.Sleep((1 + reply.Length) * 10 * 1000 / 2400);
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
            }
            return 0;
        }

        /// <summary>
        /// Older record: code, sign (0x01 negative), tens, ones, tenths, hundredths.
        /// Newer record: code, then the power as a 4-byte float, least significant byte first.
        /// </summary>
        static byte[] Encode(string line, bool isNewType)
        {
            byte code = 0x0A;
            double power = 0;
            if (line != "----")
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                code = Codes[parts[0]];
                power = double.Parse(parts[1], CultureInfo.InvariantCulture);
            }
            if (isNewType)
            {
                byte[] value = BitConverter.GetBytes((float)power);
                if (!BitConverter.IsLittleEndian)
                    Array.Reverse(value);
                return new[] { code }.Concat(value).ToArray();
            }
            int hundredths = (int)Math.Round(Math.Abs(power) * 100);
            return new byte[] { code, (byte)(power < 0 ? 0x01 : 0x00), (byte)(hundredths / 1000),
                (byte)(hundredths / 100 % 10), (byte)(hundredths / 10 % 10), (byte)(hundredths % 10) };
        }
    }
}
