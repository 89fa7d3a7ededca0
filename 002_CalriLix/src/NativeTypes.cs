/// <summary>
/// Objects of the SNMP library, the C runtime and Win32 that Module1 handles only through
/// pointers.
/// </summary>
internal struct SnmpSyntax { }
internal struct OctetStr { }
internal struct OpaqueStr { }
internal struct UdpAddress { }
internal struct IpAddress { }
internal struct GenAddress { }
internal struct Address
{
	internal enum addr_type
	{
		type_ip = 0,
		type_ipx = 1,
		type_udp = 2,
	}
}
internal struct Vb { }
internal struct Pdu { }
internal struct Oid { }
internal struct Snmp { }
internal struct SnmpTarget { }
internal struct CTarget { }
internal struct SnmpInt32 { }
internal struct SnmpUInt32
{
	public uint value;
	public bool valid;
}
internal struct Counter32 { }
internal struct Counter64 { }
internal struct Gauge32 { }
internal struct TimeTicks { }
internal struct _iobuf { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _EXCEPTION_POINTERS { }
internal struct _SYSTEMTIME { }
internal struct _WIN32_FIND_DATAA { }
