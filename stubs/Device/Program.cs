// Plain stand-in for the logging instrument: answers read and write request frames on stdin/stdout from the item table DadrLUL.dat.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Device
{
    internal class Program
    {
        private const char STX = '\x02';
        private const char ETX = '\x03';
        private const char ACK = '\x06';
        private const char NAK = '\x15';

        private class Item
        {
            public int Number;
            public int Min;
            public int Max;
            public int Value;
        }

        private static readonly Dictionary<string, Item> Items = new Dictionary<string, Item>();
        private static readonly List<string> Order = new List<string>();
        private static Stream _out;

        private static int Main(string[] args)
        {
            int number = 0;
            string datPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DadrLUL.dat");
            List<string> sets = new List<string>();
            int positional = 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--set" && i + 1 < args.Length)
                    sets.Add(args[++i]);
                else if (positional++ == 0)
                    number = int.Parse(args[i]);
                else
                    datPath = args[i];
            }

            foreach (string line in File.ReadAllLines(datPath))
            {
                string[] f = line.Split(',');
                if (f.Length < 7)
                    continue;
                Item it = new Item
                {
                    Number = int.Parse(f[0]),
                    Min = int.Parse(f[4]),
                    Max = int.Parse(f[5]),
                    Value = int.Parse(f[6]) & 0xFFFF
                };
                string code = f[1].Trim().ToUpperInvariant();
                Items[code] = it;
                Order.Add(code);
            }

            foreach (string s in sets)
            {
                string[] kv = s.Split('=');
                int v;
                if (kv.Length != 2 || !Items.ContainsKey(kv[0].ToUpperInvariant())
                    || !int.TryParse(kv[1], NumberStyles.HexNumber, null, out v))
                {
                    Console.Error.WriteLine("bad --set " + s);
                    return 2;
                }
                Items[kv[0].ToUpperInvariant()].Value = v & 0xFFFF;
            }

            char me = (char)(32 + number);
            Console.Error.WriteLine("device " + number + " ('" + me + "'), " + Order.Count + " items from " + datPath);

            Stream input = Console.OpenStandardInput();
            _out = Console.OpenStandardOutput();
            while (true)
            {
                int b;
                while ((b = input.ReadByte()) >= 0 && b != STX)
                {
                }
                if (b < 0)
                    return 0;
                StringBuilder sb = new StringBuilder();
                while ((b = input.ReadByte()) >= 0 && b != ETX)
                    sb.Append((char)b);
                if (b < 0)
                    return 0;
                string body = sb.ToString();
                if (body.Length > 0 && body[0] == me)
                    Answer(body);
            }
        }

        private static void Answer(string body)
        {
            char addr = body[0];
            if (body.Length < 11)
            {
                Console.Error.WriteLine("short frame -> unknown command");
                Reply(NAK.ToString() + addr + '1');
                return;
            }
            string head = body.Substring(0, 7);
            char cmd = body[2];
            string code = body.Substring(3, 4).ToUpperInvariant();
            int count;
            if (!int.TryParse(body.Substring(7, 4), NumberStyles.HexNumber, null, out count) || count < 1)
                count = 1;

            if (cmd == ' ')
            {
                int start = Order.IndexOf(code);
                if (start < 0)
                {
                    Console.Error.WriteLine("read " + code + " -> unknown item");
                    Reply(NAK.ToString() + addr + '2');
                    return;
                }
                if (start + count > Order.Count)
                {
                    Console.Error.WriteLine("read " + code + " x" + count + " -> past the table end");
                    Reply(NAK.ToString() + addr + '3');
                    return;
                }
                string words = "";
                for (int i = 0; i < count; i++)
                    words += Items[Order[start + i]].Value.ToString("X4");
                Console.Error.WriteLine("read item " + Items[code].Number + " (" + code + ") -> " + words);
                Reply(ACK + head + words);
            }
            else if (cmd == 'P')
            {
                Item it;
                if (!Items.TryGetValue(code, out it))
                {
                    Console.Error.WriteLine("write " + code + " -> unknown item");
                    Reply(NAK.ToString() + addr + '2');
                    return;
                }
                string word = body.Length >= 17 ? body.Substring(13, 4) : "";
                int v;
                bool ok = int.TryParse(word, NumberStyles.HexNumber, null, out v) && v <= 0xFFFF;
                int cmp = it.Min < 0 ? (short)v : v;
                if (!ok || cmp < it.Min || cmp > it.Max)
                {
                    Console.Error.WriteLine("write item " + it.Number + " (" + code + ") = " + word + " refused (out of range)");
                    Reply(NAK.ToString() + addr + '3');
                    return;
                }
                it.Value = v;
                Console.Error.WriteLine("write item " + it.Number + " (" + code + ") = " + word + " ok");
                Reply(ACK + head);
            }
            else
            {
                Console.Error.WriteLine("command '" + cmd + "' -> unknown command");
                Reply(NAK.ToString() + addr + '1');
            }
        }

        private static void Reply(string text)
        {
            text += ETX;
            byte[] bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
                bytes[i] = (byte)text[i];
            _out.Write(bytes, 0, bytes.Length);
            _out.Flush();
        }
    }
}
