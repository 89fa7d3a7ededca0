/// <summary>
/// A report writer: the device it reads and the flag that stops it.
/// </summary>
internal unsafe struct CG_Report
{
	public CCobraSNMP* snmp;
	public int stop;
}
