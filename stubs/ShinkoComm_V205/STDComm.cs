// Stand-in for the instrument maker's serial library ShinkoComm_V205: sends request frames and reads replies over a serial device path through libc.
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ShinkoComm_V205
{
    public class STDComm
    {
        private const int O_RDWR = 2;
        private const int O_NOCTTY = 0x100;
        private const int O_NONBLOCK = 0x800;
        private const short POLLIN = 1;
        private const char STX = '\x02';
        private const char ETX = '\x03';
        private const char ACK = '\x06';
        private const char NAK = '\x15';

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buf, UIntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buf, UIntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern int poll(ref PollFd fds, UIntPtr nfds, int timeout);

        private int _fd = -1;
        private string _lastReply = "";

        public int SelectProtocol { get; set; }
        public string BaudRate { get; set; }
        public string DataBit { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBit { get; set; }
        public bool EventsCheck { get; set; }
        public int TimeOut { get; set; }
        public int Sendwait { get; set; }
        public string Port { get; set; }

        public bool PortOpen()
        {
            PortClose();
            if (string.IsNullOrEmpty(Port))
                return false;
            _fd = open(Port, O_RDWR | O_NOCTTY | O_NONBLOCK);
            return _fd >= 0;
        }

        public void PortClose()
        {
            if (_fd >= 0)
                close(_fd);
            _fd = -1;
        }

        public void RecvBufClear()
        {
            if (_fd < 0)
                return;
            byte[] buf = new byte[256];
            while ((long)read(_fd, buf, (UIntPtr)buf.Length) > 0)
            {
            }
        }

        // Nothing to do: writes go out at once, nothing waits in a send buffer.
        public void SendBufClear()
        {
        }

        public string RWcomm(string addr, string sub, string cmd, string item, string data, int retry, string dataCount, string byteCount)
        {
            if (_fd < 0)
                throw new InvalidOperationException("Port is not open.");

            string frame = STX + addr + sub + cmd + item + dataCount;
            if (!string.IsNullOrEmpty(data))
                frame += byteCount + data;
            frame += ETX;
            byte[] bytes = new byte[frame.Length];
            for (int i = 0; i < frame.Length; i++)
                bytes[i] = (byte)frame[i];

            if (retry <= 0)
                retry = 1;
            for (int n = 0; n < retry; n++)
            {
                if (Sendwait > 0)
                    Thread.Sleep(Sendwait);
                Send(bytes);
                string reply = Receive();
                if (reply != "")
                {
                    _lastReply = reply;
                    return reply;
                }
            }
            _lastReply = "";
            return "";
        }

        public string GetNData(string reply, int n = 1)
        {
            if (reply == null)
                reply = _lastReply;
            int start = 8 + (n - 1) * 4;
            if (n < 1 || reply == null || reply.Length < start + 4)
                return "";
            return reply.Substring(start, 4);
        }

        private void Send(byte[] bytes)
        {
            int done = 0;
            while (done < bytes.Length)
            {
                byte[] rest = new byte[bytes.Length - done];
                Array.Copy(bytes, done, rest, 0, rest.Length);
                long w = (long)write(_fd, rest, (UIntPtr)rest.Length);
                if (w <= 0)
                    return;
                done += (int)w;
            }
        }

        // Reads one reply frame (ACK or NAK up to ETX) within TimeOut ms; "" when none came complete.
        private string Receive()
        {
            StringBuilder sb = new StringBuilder();
            byte[] buf = new byte[1];
            DateTime end = DateTime.Now.AddMilliseconds(TimeOut);
            while (true)
            {
                int left = (int)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                    return "";
                PollFd p = new PollFd { fd = _fd, events = POLLIN };
                if (poll(ref p, (UIntPtr)1, left) <= 0)
                    continue;
                while ((long)read(_fd, buf, (UIntPtr)1) == 1)
                {
                    char c = (char)buf[0];
                    if (sb.Length == 0 && c != ACK && c != NAK)
                        continue;
                    sb.Append(c);
                    if (c == ETX)
                        return sb.ToString();
                }
            }
        }
    }
}
