/// <summary>
/// One device's SNMP session. The retry count must stay the first field.
/// </summary>
internal struct SnmpHandle
{
	public int retries;
	public uint timeout;
	public System.IntPtr session;
}
