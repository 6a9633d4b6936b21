// Stand-in for a kitchen ESC/POS printer (Epson / Beiyang style) on a loopback address.
// Print channel on the printer type's port, Beiyang status channel on port 4000. Answers
// DLE EOT n with one status byte, ESC v and GS a with four, GS ( H with the process ID, keeps the
// Beiyang anti-loss flag after InitActive, and appends what it prints (text without the control
// codes, "[cut]" at each cut) to its output file. Its state is set when it starts.
//   usage: mono EscPosPrinter.exe <ip> <port> <output file> [online|paperout|nearend|coveropen|forbidden][+activated]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EscPosPrinter
{
    public class Printer
    {
        public string State;
        public bool Activated, ForbidCleared, Asb;
        private readonly string outFile;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private DateTime printingUntil = DateTime.MinValue;
        private readonly object fileLock = new object();

        public Printer(string ip, int port, string outFile, string state)
        {
            this.outFile = outFile;
            state = state ?? "online";
            Activated = state.EndsWith("+activated");
            State = state.Replace("+activated", "");
            Listen(ip, port);
            if (port != 4000) Listen(ip, 4000);
        }

        private void Listen(string ip, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(ip), port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            listeners.Add(listener);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (clients) clients.Add(client);
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Stops answering: the printer is switched off.</summary>
        public void Stop()
        {
            foreach (TcpListener l in listeners) l.Stop();
            lock (clients) foreach (TcpClient c in clients) c.Close();
        }

        private bool Printing { get { return DateTime.Now < printingUntil; } }

        /// <summary>DLE EOT n, as Epson-type printers answer it.</summary>
        public byte RealTimeStatus(int n)
        {
            switch (n)
            {
                case 1: return 0x16;
                case 2: return (byte)(0x12 | (State == "coveropen" ? 4 : 0) | (State == "paperout" ? 32 : 0));
                case 3: return 0x12;
                default: return (byte)(0x12 | (State == "nearend" ? 12 : 0) | (State == "paperout" ? 96 : 0));
            }
        }

        /// <summary>ESC v, the four status bytes of a Beiyang printer.</summary>
        public byte[] BeiyangStatus()
        {
            return new byte[] {
                (byte)(0x14 | (State == "coveropen" ? 0x20 : 0)),
                0,
                (byte)((Printing ? 0x40 : 0) | (State == "nearend" ? 3 : 0) | (State == "paperout" ? 0xC : 0)),
                (byte)(0x0F | (State == "forbidden" ? 0x40 : 0) | (ForbidCleared ? 0x20 : 0)) };
        }

        private void Write(string text)
        {
            lock (fileLock) File.AppendAllText(outFile, text, new UTF8Encoding(false));
        }

        private void Serve(TcpClient client)
        {
            NetworkStream s = client.GetStream();
            List<byte> line = new List<byte>();
            Func<int> next = () => s.ReadByte();
            try
            {
                int b;
                while ((b = next()) >= 0)
                {
                    if (b >= 32 || b == 9)
                    {
                        line.Add((byte)b);
                        printingUntil = DateTime.Now.AddSeconds(5);
                        continue;
                    }
                    switch (b)
                    {
                        case 10:
                            Write(Encoding.UTF8.GetString(line.ToArray()) + "\n");
                            line.Clear();
                            break;
                        case 16: Dle(s, next); break;
                        case 27: Esc(s, next); break;
                        case 28: next(); next(); break; // FS ! n
                        case 29: Gs(s, next, line); break;
                    }
                }
            }
            catch (Exception) { }
            if (line.Count > 0) Write(Encoding.UTF8.GetString(line.ToArray()));
            client.Close();
        }

        private void Dle(NetworkStream s, Func<int> next)
        {
            int c = next();
            if (c == 4) s.WriteByte(RealTimeStatus(next()));
            else if (c == 20) { next(); next(); next(); }
            else if (c == 6)
            {
                next(); next();
                if (next() == 4) ForbidCleared = false;  // clear error flag 1
            }
        }

        private void Esc(NetworkStream s, Func<int> next)
        {
            int c = next();
            switch (c)
            {
                case 64: case 7: break;                                      // ESC @, ESC BEL
                case 118: s.Write(BeiyangStatus(), 0, 4); break;             // ESC v
                case 65:                                                     // ESC A clear forbid flag
                    if (State == "forbidden") State = "online";
                    if (Activated) ForbidCleared = true;
                    break;
                case 115:                                                    // ESC s B E 146 154 1 0 95: anti-loss
                    int[] key = { 66, 69, 146, 154, 1, 0, 95 };
                    bool match = true;
                    foreach (int k in key) match &= next() == k;
                    if (match) Activated = true;
                    break;
                case 105: case 109: Cut(s); break;                           // ESC i, ESC m
                // Every other ESC code is taken to carry one parameter byte. ESC/POS commands with
                // more, such as ESC $ nL nH, leave bytes here that are then read as text.
                default: next(); break;                                      // ESC ! ESC a ESC r ESC d
            }
        }

        private void Gs(NetworkStream s, Func<int> next, List<byte> line)
        {
            int c = next();
            if (c == 40)                                                     // GS ( H pL pH fn m d1..d4
            {
                next();
                int len = next() | (next() << 8);
                byte[] p = new byte[len];
                for (int i = 0; i < len; i++) p[i] = (byte)next();
                s.Write(new byte[] { 0x37, 0x22, p[2], p[3], p[4], p[5], 0 }, 0, 7);
            }
            else if (c == 97)                                                // GS a n
            {
                Asb = next() != 0;
                s.Write(BeiyangStatus(), 0, 4);
            }
            else if (c == 107)                                               // GS k m data NUL
            {
                next();
                List<byte> code = new List<byte>();
                int d;
                while ((d = next()) > 0) code.Add((byte)d);
                line.AddRange(Encoding.ASCII.GetBytes("[barcode " + Encoding.ASCII.GetString(code.ToArray()) + "]"));
            }
            else if (c == 86) { next(); Cut(s); }                            // GS V m
            else next();                                                     // GS h n, GS w n
        }

        private void Cut(NetworkStream s)
        {
            Write("[cut]\n");
            printingUntil = DateTime.Now.AddMilliseconds(300);
            if (Asb)
            {
                byte[] cutting = BeiyangStatus();
                cutting[2] |= 0x40;
                s.Write(cutting, 0, 4);
                Thread.Sleep(300);
                s.Write(BeiyangStatus(), 0, 4);
            }
        }

        public static void Main(string[] args)
        {
            new Printer(args[0], int.Parse(args[1]), args[2], args.Length > 3 ? args[3] : "online");
            Console.WriteLine("printer " + args[0] + ":" + args[1] + " -> " + args[2]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
