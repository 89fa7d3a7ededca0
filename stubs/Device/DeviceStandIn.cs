// Stand-in for a CalriLix device: its SNMP agent, its discovery announcements and its TFTP
// server, on one loopback address.
using System;
using System.Linq;
using System.Net;

namespace CalriLix.Stubs.Device
{
    /// <summary>
    /// One device on its own address. Start opens its services; Dispose closes them. It starts
    /// with 4 transmitters, 4 receivers, 8 channels a bundle, mode rate 1024, a MAC made from its
    /// address (00:50:C2 and the address's last three bytes) and a name made from that MAC.
    /// </summary>
    public partial class DeviceStandIn : IDisposable
    {
        public DeviceStandIn(string address, string adapterAddress = "127.0.0.1")
        {
            Address = address;
            AdapterAddress = adapterAddress;
            byte[] ip = IPAddress.Parse(address).GetAddressBytes();
            Mac = "00:50:C2:" + string.Join(":", ip.Skip(1).Select(b => b.ToString("X2")));
            Name = "CalriLix-" + Mac.Substring(9).Replace(":", "");
            HardwareType = 2;
            AddValues(4, 4, 8);
        }

        public string Address;
        public string AdapterAddress;
        public string Mac;
        public string Name;
        public int HardwareType;

        public void Start()
        {
            StartSnmp();
            StartDisco();
            StartTftp();
        }

        public void Dispose()
        {
            StopTftp();
            StopDisco();
            StopSnmp();
        }

        /// <summary>
        /// Takes a new address: the services close and open again there.
        /// </summary>
        public void ChangeAddress(string address)
        {
            StopTftp();
            StopSnmp();
            Address = address;
            StartSnmp();
            StartTftp();
        }

        partial void StartSnmp();
        partial void StopSnmp();
        partial void StartDisco();
        partial void StopDisco();
        partial void StartTftp();
        partial void StopTftp();
    }
}
