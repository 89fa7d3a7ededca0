// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
using System;
using System.Net;

namespace CalriLix.PACNDisco
{
    /// <summary>
    /// One device heard on an adapter.
    /// </summary>
    public class Device
    {
        public bool valid;
        public string mac;
        /// <summary>
        /// Setting it sends the device its new address.
        /// </summary>
        public string ip
        {
            get { return address; }
            set
            {
                byte[] data = (byte[])hello.Clone();
                data[0] = 2;
                IPAddress.Parse(value).GetAddressBytes().CopyTo(data, 7);
                adapter.socket.Send(data, data.Length, from);
                address = value;
            }
        }
        /// <summary>
        /// Milliseconds since the device was last heard.
        /// </summary>
        public int age { get { return Environment.TickCount - heard; } }

        internal Adapter adapter;
        private string address;
        private byte[] hello;
        private IPEndPoint from;
        private int heard;

        internal void hear(string ip, byte[] data, IPEndPoint from)
        {
            address = ip;
            hello = data;
            this.from = from;
            heard = Environment.TickCount;
        }
    }
}
