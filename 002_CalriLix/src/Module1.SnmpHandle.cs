/// <summary>
/// The SnmpHandle requests, on the managed SNMP client that stands in for the SNMP library.
/// </summary>
internal partial class Module1
{
    internal static unsafe SnmpHandle* ConstructSnmpHandle(SnmpHandle* c, sbyte* pcaAddress) { throw new System.NotImplementedException(); }
    internal static unsafe int bci(SnmpHandle* c, int iType) { throw new System.NotImplementedException(); }
    internal static unsafe int bbv(SnmpHandle* c, sbyte* pcaOid) { throw new System.NotImplementedException(); }
    internal static unsafe int bcf(SnmpHandle* c, void* pValue, int iOperation, int iSize) { throw new System.NotImplementedException(); }
    internal static unsafe int bce(SnmpHandle* c) { throw new System.NotImplementedException(); }
    internal static unsafe int bcb(SnmpHandle* c) { throw new System.NotImplementedException(); }
    internal static unsafe void bbn(SnmpHandle* c) { throw new System.NotImplementedException(); }
    internal static unsafe void bbp(SnmpHandle* c, uint iTimeout) { throw new System.NotImplementedException(); }
    internal static unsafe void bbr(SnmpHandle* c, sbyte* pcaCommunity) { throw new System.NotImplementedException(); }
    internal static unsafe void bbs(SnmpHandle* c, sbyte* pcaCommunity) { throw new System.NotImplementedException(); }
}
