/// <summary>
/// One device's cached value table. The SNMP handle must stay the first field.
/// </summary>
internal unsafe struct CCobraSNMP
{
	public SnmpHandle* handle;
	public System.IntPtr table;
	public int delay;
}
