// Stand-in for a CalriLix device: its SNMP agent, its discovery announcements and its TFTP
// server, on one loopback address.
using System;

namespace CalriLix.Stubs.Device
{
    /// <summary>
    /// One device on its own address. Start opens its services; Dispose closes them.
    /// </summary>
    public partial class DeviceStandIn : IDisposable
    {
        public DeviceStandIn(string address, string adapterAddress = "127.0.0.1")
        {
            Address = address;
            AdapterAddress = adapterAddress;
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
