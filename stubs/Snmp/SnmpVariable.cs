// Stand-in for the SNMP library the native code linked: one variable of a request.
namespace CalriLix.Stubs.Snmp
{
    /// <summary>
    /// An OID with its syntax tag and value. Value is an int for INTEGER (2), a uint for Counter32
    /// (65), Gauge32 (66) and TimeTicks (67), a ulong for Counter64 (70) and a byte[] for OCTET
    /// STRING (4) and IpAddress (64), a dotted string for OBJECT IDENTIFIER (6). An answer without
    /// a value has the tag 128 (noSuchObject), 129 (noSuchInstance) or 130 (endOfMibView) and
    /// Value null.
    /// </summary>
    public class SnmpVariable
    {
        public SnmpVariable(string oid, int syntax, object value)
        {
            Oid = oid;
            Syntax = syntax;
            Value = value;
        }

        public string Oid;
        public int Syntax;
        public object Value;
    }
}
