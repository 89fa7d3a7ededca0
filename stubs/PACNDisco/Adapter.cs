// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
using System;

namespace CalriLix.PACNDisco
{
    /// <summary>
    /// One network adapter and the devices heard on it.
    /// </summary>
    public class Adapter
    {
        public string name;
        public string ip_subnet;
        public string ip_start;
        public string ip_end;
        public string ip_start_default;
        public string ip_end_default;
        public bool autoassign;
        public bool send_reservation;
        public void start() { throw new NotImplementedException(); }
        public Device device_first() { throw new NotImplementedException(); }
        public Device device_next(Device device) { throw new NotImplementedException(); }
    }
}
