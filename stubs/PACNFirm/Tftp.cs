// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CalriLix.PACNFirm
{
    /// <summary>
    /// TFTP client (RFC 1350, octet mode) for one transfer of a job with UDP 69 of a device. Each
    /// packet goes again after a timeout, up to the updater's retries; a cancelled job ends the
    /// transfer with an error packet to the device.
    /// </summary>
    internal class Tftp
    {
        const int RRQ = 1, WRQ = 2, DATA = 3, ACK = 4, ERROR = 5;

        private Job job;
        private Updater updater;
        private IPEndPoint peer;
        private UdpClient udp;
        private bool locked;

        public Tftp(Job job, Updater updater, string ip)
        {
            this.job = job;
            this.updater = updater;
            peer = new IPEndPoint(IPAddress.Parse(ip), 69);
        }

        public byte[] read(string file)
        {
            MemoryStream data = new MemoryStream();
            using (udp = new UdpClient(0))
            {
                byte[] packet = request(RRQ, file);
                for (int block = 1; ; block++)
                {
                    byte[] reply = exchange(packet, DATA, block, updater.timeout);
                    data.Write(reply, 4, reply.Length - 4);
                    packet = header(ACK, block, 0);
                    if (reply.Length < 516)
                    {
                        send(packet);
                        return data.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// The device answers each block once it has it; the last block's answer may wait until
        /// it has programmed the image, so every answer may take write_timeout.
        /// </summary>
        public void write(string file, byte[] data)
        {
            int blocks = data.Length / 512 + 1;
            using (udp = new UdpClient(0))
            {
                byte[] packet = request(WRQ, file);
                for (int block = 0; ; block++)
                {
                    exchange(packet, ACK, block, updater.write_timeout);
                    job.percent = block * 100 / blocks;
                    if (block == blocks)
                        return;
                    int size = Math.Min(512, data.Length - block * 512);
                    packet = header(DATA, block + 1, size);
                    Array.Copy(data, block * 512, packet, 4, size);
                }
            }
        }

        private byte[] request(int op, string file)
        {
            byte[] text = Encoding.ASCII.GetBytes(file + "\0octet\0");
            byte[] packet = header(op, 0, text.Length - 2);
            Array.Copy(text, 0, packet, 2, text.Length);
            Thread.Sleep(updater.holdoff);
            return packet;
        }

        private static byte[] header(int op, int block, int size)
        {
            byte[] packet = new byte[4 + size];
            packet[1] = (byte)op;
            packet[2] = (byte)(block >> 8);
            packet[3] = (byte)block;
            return packet;
        }

        /// <summary>
        /// Sends a packet and waits for the answer to it, sending it again after each timeout.
        /// </summary>
        private byte[] exchange(byte[] packet, int op, int block, int timeout)
        {
            for (int attempt = 0; attempt <= updater.retries; attempt++)
            {
                send(packet);
                DateTime deadline = DateTime.Now.AddMilliseconds(timeout);
                byte[] reply;
                while ((reply = receive(deadline)) != null)
                {
                    int code = reply.Length < 4 ? 0 : reply[0] << 8 | reply[1];
                    if (code == ERROR)
                        throw new IOException(peer.Address + " refused: "
                            + Encoding.ASCII.GetString(reply, 4, reply.Length - 4).TrimEnd('\0'));
                    if (code == op && (reply[2] << 8 | reply[3]) == (block & 0xFFFF))
                        return reply;
                }
                trace("timeout");
            }
            throw new TimeoutException("No answer from " + peer.Address);
        }

        /// <summary>
        /// The device answers from its own port, which the transfer then keeps to; packets from
        /// other ports get an error.
        /// </summary>
        private byte[] receive(DateTime deadline)
        {
            while (true)
            {
                if (job.cancelled)
                {
                    if (locked)
                        send(error(0, "Cancelled"));
                    throw new OperationCanceledException();
                }
                int left = (int)(deadline - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                    return null;
                udp.Client.ReceiveTimeout = Math.Min(left, 100);
                IPEndPoint from = null;
                byte[] reply;
                try
                {
                    reply = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    // the end of a wait, or the error of a closed port
                    continue;
                }
                if (!from.Address.Equals(peer.Address))
                    continue;
                if (!locked)
                {
                    peer.Port = from.Port;
                    locked = true;
                }
                else if (from.Port != peer.Port)
                {
                    byte[] refuse = error(5, "Unknown transfer ID");
                    udp.Send(refuse, refuse.Length, from);
                    continue;
                }
                trace("got " + reply[1] + " " + (reply.Length < 4 ? 0 : reply[2] << 8 | reply[3]));
                return reply;
            }
        }

        private static byte[] error(int code, string message)
        {
            byte[] text = Encoding.ASCII.GetBytes(message + "\0");
            byte[] packet = header(ERROR, code, text.Length);
            Array.Copy(text, 0, packet, 4, text.Length);
            return packet;
        }

        private void send(byte[] packet)
        {
            trace(packet[1] <= WRQ
                ? "sent request " + Encoding.ASCII.GetString(packet, 2, packet.Length - 2)
                    .Replace('\0', ' ')
                : "sent " + packet[1] + " " + (packet[2] << 8 | packet[3]));
            udp.Send(packet, packet.Length, peer);
        }

        private void trace(string text)
        {
            if (updater.debug)
                Trace.WriteLine("TFTP " + peer + ": " + text);
        }
    }
}
