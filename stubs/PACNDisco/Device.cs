// Stand-in for the device discovery library CalriLix.PACNDisco, which cannot be had.
namespace CalriLix.PACNDisco
{
    /// <summary>
    /// One device heard on an adapter.
    /// </summary>
    public class Device
    {
        public bool valid;
        public string mac;
        public string ip;
        public int age;
    }
}
