// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
using System;

namespace CalriLix.PACNDisco
{
    /// <summary>
    /// Lists this machine's IPv4 adapters.
    /// </summary>
    public class Manager
    {
        public AdapterVector adapters { get { throw new NotImplementedException(); } }
        public void close() { throw new NotImplementedException(); }
    }
}
