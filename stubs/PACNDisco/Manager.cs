// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace CalriLix.PACNDisco
{
    /// <summary>
    /// Lists this machine's IPv4 adapters: one for each network interface, at its first IPv4
    /// address.
    /// </summary>
    public class Manager
    {
        public Manager()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                {
                    if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        adapters.items.Add(new Adapter(ni.Name, ua.Address, ua.IPv4Mask));
                        break;
                    }
                }
            }
        }
        public AdapterVector adapters { get; } = new AdapterVector();
        public void close()
        {
            for (int i = 0; i < adapters.length; i++)
                adapters[i].stop();
        }
    }
}
