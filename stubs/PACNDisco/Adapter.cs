// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CalriLix.PACNDisco
{
    /// <summary>
    /// One network adapter and the devices heard on it. A device announces itself to port 61000
    /// of the adapter's address in 11 bytes: kind 1, its 6 MAC bytes, its 4 address bytes
    /// (0.0.0.0: none). An address goes back to the port it announced from in the same form,
    /// kind 2.
    /// </summary>
    public class Adapter
    {
        private const int port = 61000;

        internal Adapter(string name, IPAddress address, IPAddress mask)
        {
            uint a = to_uint(address), m = to_uint(mask);
            this.name = name;
            this.address = address;
            ip_subnet = mask.ToString();
            ip_start = ip_start_default = from_uint((a & m) + 1);
            ip_end = ip_end_default = from_uint((a | ~m) - 1);
        }

        public string name;
        public string ip_subnet;
        public string ip_start;
        public string ip_end;
        public string ip_start_default;
        public string ip_end_default;
        public bool autoassign;
        public bool send_reservation;
        internal UdpClient socket;
        private IPAddress address;
        private List<Device> devices = new List<Device>();

        public void start()
        {
            if (socket != null)
                return;
            socket = new UdpClient(new IPEndPoint(address, port));
            new Thread(listen) { IsBackground = true }.Start(socket);
        }
        public Device device_first() { return device_next(null); }
        public Device device_next(Device device)
        {
            lock (devices)
            {
                int i = devices.IndexOf(device) + 1;
                return i < devices.Count ? devices[i] : new Device();
            }
        }
        internal void stop()
        {
            UdpClient s = socket;
            socket = null;
            s?.Close();
        }

        private void listen(object state)
        {
            UdpClient s = (UdpClient)state;
            IPEndPoint from = null;
            byte[] data;
            while (s == socket)
            {
                try
                {
                    data = s.Receive(ref from);
                }
                catch (Exception)
                {
                    // closed, or (on Windows) a device port that went away
                    continue;
                }
                if (data.Length >= 11 && data[0] == 1)
                    heard(data, from);
            }
        }

        private void heard(byte[] data, IPEndPoint from)
        {
            string mac = BitConverter.ToString(data, 1, 6).Replace('-', ':');
            byte[] ip = new byte[4];
            Array.Copy(data, 7, ip, 0, 4);
            lock (devices)
            {
                Device device = devices.Find(d => d.mac == mac);
                if (device == null)
                {
                    device = new Device { valid = true, mac = mac, adapter = this };
                    devices.Add(device);
                }
                device.hear(new IPAddress(ip).ToString(), data, from);
                // A device with no address gets the first one of the range no other device has.
                if (autoassign && send_reservation && device.ip == "0.0.0.0")
                {
                    for (uint a = to_uint(IPAddress.Parse(ip_start)); a <= to_uint(IPAddress.Parse(ip_end)) && device.ip == "0.0.0.0"; a++)
                    {
                        if (a != to_uint(address) && !devices.Exists(d => d.ip == from_uint(a)))
                            device.ip = from_uint(a);
                    }
                }
            }
        }

        private static uint to_uint(IPAddress ip)
        {
            byte[] b = ip.GetAddressBytes();
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }
        private static string from_uint(uint a)
        {
            return new IPAddress(new byte[] { (byte)(a >> 24), (byte)(a >> 16), (byte)(a >> 8), (byte)a }).ToString();
        }
    }
}
