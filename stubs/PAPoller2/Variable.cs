// Stand-in for the SNMP poller library CalriLix.PAPoller2, which cannot be had.
namespace CalriLix.PAPoller2
{
    /// <summary>
    /// One polled value: its OID, text, SNMP tag and whether the device gave it.
    /// </summary>
    public class Variable
    {
        public string name;
        public string value;
        public int type;
        public bool valid;
    }
}
