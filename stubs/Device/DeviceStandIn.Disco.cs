// Stand-in for a CalriLix device: its discovery announcements and the address the monitor sends
// it.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CalriLix.Stubs.Device
{
    public partial class DeviceStandIn
    {
        private UdpClient disco;

        /// <summary>
        /// About every second the device announces itself to port 61000 of its adapter address in
        /// 11 bytes: kind 1, its 6 MAC bytes, its 4 address bytes. A datagram of kind 2 with its
        /// MAC gives it the address in the last 4 bytes.
        /// </summary>
        partial void StartDisco()
        {
            disco = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
            disco.Client.ReceiveTimeout = 1000;
            new Thread(Disco) { IsBackground = true }.Start(disco);
        }

        partial void StopDisco()
        {
            UdpClient udp = disco;
            disco = null;
            udp?.Close();
        }

        private void Disco(object state)
        {
            UdpClient udp = (UdpClient)state;
            IPEndPoint from = null;
            byte[] hello = new byte[11];
            byte[] data;
            string hex = new string(Mac.Where(Uri.IsHexDigit).ToArray());
            int last = Environment.TickCount - 1000;
            hello[0] = 1;
            for (int i = 0; i < 6; i++)
                hello[1 + i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            while (udp == disco)
            {
                try
                {
                    if (Environment.TickCount - last >= 1000)
                    {
                        last = Environment.TickCount;
                        IPAddress.Parse(Address).GetAddressBytes().CopyTo(hello, 7);
                        udp.Send(hello, hello.Length, AdapterAddress, 61000);
                    }
                    data = udp.Receive(ref from);
                    if (data.Length >= 11 && data[0] == 2 && data.Skip(1).Take(6).SequenceEqual(hello.Skip(1).Take(6)))
                    {
                        ChangeAddress(new IPAddress(data.Skip(7).Take(4).ToArray()).ToString());
                        last -= 1000;
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }
    }
}
