/// <summary>
/// The device value table on a CCobraSNMP: values cached by (id, ix, iy).
/// </summary>
internal partial class Module1
{
    internal static unsafe CCobraSNMP* ConstructCobraSnmp(CCobraSNMP* c, sbyte* pcaAddress) { throw new System.NotImplementedException(); }
    internal static unsafe void SetDelay(CCobraSNMP* c, int iDelay) { throw new System.NotImplementedException(); }
    internal static unsafe void beq(CCobraSNMP* c) { throw new System.NotImplementedException(); }
    internal static unsafe uint GetTxCount(CCobraSNMP* c) { throw new System.NotImplementedException(); }
    internal static unsafe uint GetRxCount(CCobraSNMP* c) { throw new System.NotImplementedException(); }
    internal static unsafe int GetValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy, long* pValue) { throw new System.NotImplementedException(); }
    internal static unsafe int GetText(CCobraSNMP* c, uint id, int flag, uint ix, uint iy, sbyte* pcaText, int iSize) { throw new System.NotImplementedException(); }
    internal static unsafe int SetValue(CCobraSNMP* c, uint id, long value, uint ix, uint iy) { throw new System.NotImplementedException(); }
    internal static unsafe int SetText(CCobraSNMP* c, uint id, sbyte* pcaText, uint ix, uint iy) { throw new System.NotImplementedException(); }
    internal static unsafe int WriteValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy) { throw new System.NotImplementedException(); }
    internal static unsafe int InvalidateValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy) { throw new System.NotImplementedException(); }
    internal static unsafe int BeginBulkRead(CCobraSNMP* c) { throw new System.NotImplementedException(); }
    internal static unsafe int AddBulkValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy) { throw new System.NotImplementedException(); }
    internal static unsafe int EndBulkRead(CCobraSNMP* c) { throw new System.NotImplementedException(); }
    internal static unsafe uint bdg(CCobraSNMP* c, uint ix) { throw new System.NotImplementedException(); }
    internal static unsafe uint bdh(CCobraSNMP* c, uint ix) { throw new System.NotImplementedException(); }
    internal static unsafe int bdl(CCobraSNMP* c, uint ix, int flag) { throw new System.NotImplementedException(); }
    internal static unsafe int bdm(CCobraSNMP* c, uint ix, int flag) { throw new System.NotImplementedException(); }
}
