// Stand-in for a CalriLix device: its TFTP server (RFC 1350, octet mode) on UDP 69, which serves
// the unit description "unit" and takes firmware images written as "boot", "code", "config" or
// those joined with "+".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Version = CalriLix.PACNFirm.Version;

namespace CalriLix.Stubs.Device
{
    public partial class DeviceStandIn
    {
        /// <summary>
        /// What the device runs (a CM2 unit at start); an image written to it sets them.
        /// </summary>
        public int UnitType = 4;
        public int FirmwareType = 4;
        public string FirmwareVersion = "1.00";
        public string FirmwareCustom = "";
        public int BootVersion = 1;
        public int ConfigVersion = 1;

        private UdpClient tftp;
        private Thread tftpThread;
        private volatile bool tftpStop;

        partial void StartTftp()
        {
            tftp = new UdpClient(new IPEndPoint(IPAddress.Parse(Address), 69));
            tftp.Client.ReceiveTimeout = 100;
            tftpStop = false;
            tftpThread = new Thread(ServeTftp);
            tftpThread.IsBackground = true;
            tftpThread.Start();
        }

        partial void StopTftp()
        {
            if (tftp == null)
                return;
            tftpStop = true;
            tftpThread.Join();
            tftp.Close();
            tftp = null;
        }

        private string UnitDescription()
        {
            return "unit type=" + UnitType + "\nimage type=" + FirmwareType
                + "\nversion=" + FirmwareVersion + "\ncustom=" + FirmwareCustom
                + "\ncustom version=" + (FirmwareCustom.Length != 0 ? FirmwareVersion + " "
                + FirmwareCustom : "") + "\nboot=" + BootVersion + "\nconfig=" + ConfigVersion
                + "\nhardware type=" + HardwareType + "\nname=" + Name + "\nmac=" + Mac + "\n";
        }

        /// <summary>
        /// Answers one request at a time, each from a port of its own.
        /// </summary>
        private void ServeTftp()
        {
            while (!tftpStop)
            {
                IPEndPoint client = null;
                byte[] request;
                try
                {
                    request = tftp.Receive(ref client);
                }
                catch (SocketException)
                {
                    continue;
                }
                if (request.Length < 4)
                    continue;
                string[] words = Encoding.ASCII.GetString(request, 2, request.Length - 2)
                    .Split('\0');
                using (UdpClient transfer = new UdpClient(
                    new IPEndPoint(IPAddress.Parse(Address), 0)))
                {
                    transfer.Client.ReceiveTimeout = 100;
                    try
                    {
                        // Only a read of "unit" is served, and the transfer mode in words[1] is
                        // never checked, so a netascii request is sent as octet data; a TFTP
                        // server following the standard serves netascii too.
                        if (request[1] == 1 && words[0] == "unit")
                            SendFile(transfer, client, Encoding.ASCII.GetBytes(UnitDescription()));
                        else if (request[1] == 2)
                            TakeImage(transfer, client, words[0].Split('+'));
                        else
                            TftpError(transfer, client, 1, "File not found");
                    }
                    catch (IOException e)
                    {
                        TftpError(transfer, client, 0, e.Message);
                    }
                    catch (TimeoutException)
                    {
                    }
                }
            }
        }

        private void SendFile(UdpClient transfer, IPEndPoint client, byte[] data)
        {
            for (int block = 1; (block - 1) * 512 <= data.Length; block++)
            {
                int size = Math.Min(512, data.Length - (block - 1) * 512);
                byte[] packet = TftpPacket(3, block, size);
                Array.Copy(data, (block - 1) * 512, packet, 4, size);
                TftpExchange(transfer, client, packet, 4, block);
            }
        }

        /// <summary>
        /// Takes the image, then checks that it runs here and programs the parts named before it
        /// answers the last block.
        /// </summary>
        private void TakeImage(UdpClient transfer, IPEndPoint client, string[] parts)
        {
            foreach (string part in parts)
            {
                if (part != "boot" && part != "code" && part != "config")
                    throw new IOException("No part " + part);
            }
            MemoryStream data = new MemoryStream();
            byte[] packet = TftpPacket(4, 0, 0);
            for (int block = 1; ; block++)
            {
                byte[] got = TftpExchange(transfer, client, packet, 3, block);
                data.Write(got, 4, got.Length - 4);
                packet = TftpPacket(4, block, 0);
                if (got.Length < 516)
                    break;
            }
            Version image = Version.from_header(data.GetBuffer(), (int)data.Length);
            if (!image.valid)
                throw new IOException("Not a firmware image");
            if ((image.units >> UnitType & 1) == 0 || image.hw != 0 && image.hw != HardwareType)
                throw new IOException("Image " + image.name + " does not run on this unit");
            if (Array.IndexOf(parts, "code") >= 0)
            {
                FirmwareType = image.type;
                FirmwareVersion = image.name.Split(' ')[0];
                FirmwareCustom = image.custom;
            }
            if (Array.IndexOf(parts, "boot") >= 0)
                BootVersion = image.boot;
            if (Array.IndexOf(parts, "config") >= 0)
                ConfigVersion = image.config;
            // The last block is acknowledged only after the image is checked and stored, so a
            // refused image reaches the client as an error packet in place of that
            // acknowledgement.
            transfer.Send(packet, packet.Length, client);
        }

        /// <summary>
        /// Sends a packet and waits for the client's answer to it, sending it again each second
        /// up to five times.
        /// </summary>
        private byte[] TftpExchange(UdpClient transfer, IPEndPoint client, byte[] packet, int op,
            int block)
        {
            for (int attempt = 0; attempt < 5 && !tftpStop; attempt++)
            {
                transfer.Send(packet, packet.Length, client);
                DateTime deadline = DateTime.Now.AddSeconds(1);
                while (DateTime.Now < deadline && !tftpStop)
                {
                    IPEndPoint from = null;
                    byte[] got;
                    try
                    {
                        got = transfer.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    // A packet from another port is dropped silently here, while the TFTP standard
                    // has it answered with an error packet as the transfer goes on.
                    if (!from.Equals(client) || got.Length < 4)
                        continue;
                    if (got[1] == 5)
                        throw new TimeoutException();
                    if (got[1] == op && (got[2] << 8 | got[3]) == (block & 0xFFFF))
                        return got;
                }
            }
            throw new TimeoutException();
        }

        private static byte[] TftpPacket(int op, int block, int size)
        {
            byte[] packet = new byte[4 + size];
            packet[1] = (byte)op;
            packet[2] = (byte)(block >> 8);
            packet[3] = (byte)block;
            return packet;
        }

        private static void TftpError(UdpClient transfer, IPEndPoint client, int code,
            string message)
        {
            byte[] text = Encoding.ASCII.GetBytes(message + "\0");
            byte[] packet = TftpPacket(5, code, text.Length);
            Array.Copy(text, 0, packet, 4, text.Length);
            transfer.Send(packet, packet.Length, client);
        }
    }
}
