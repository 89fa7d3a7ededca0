/// <summary>
/// The SnmpHandle requests, on the managed SNMP client that stands in for the SNMP library.
/// SetHandleSyntax, SetHandleOid and QueueHandleValue queue one variable; SendHandleSet sends the queued writes as one set and SendHandleGet the queued
/// reads as one get, and either send empties the queue. Each returns 0, -1 for a request that
/// cannot be made (unknown syntax or operation, OID not dotted numbers, QueueHandleValue without an OID, a
/// value that does not fit), the device's error status (1 to 18; 2 also when the device has no
/// value at a read OID), or -5 when nothing answered after the retries.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// The managed side of a handle: the client (address, communities) and the queued variables.
    /// </summary>
    internal class SnmpSession
    {
        internal CalriLix.Stubs.Snmp.SnmpClient client;
        internal int syntax;
        internal string oid;
        internal System.Collections.Generic.List<SnmpQueued> queue = new System.Collections.Generic.List<SnmpQueued>();
    }

    internal class SnmpQueued
    {
        internal CalriLix.Stubs.Snmp.SnmpVariable variable;
        internal System.IntPtr value;
        internal int operation;
        internal int size;
    }

    /// <summary>
    /// Fills memory the caller allocated with @new: 2 retries, 3000 ms, and a session on
    /// pcaAddress (dotted IPv4 text) reading with Public and writing with Private.
    /// </summary>
    internal static unsafe SnmpHandle* ConstructSnmpHandle(SnmpHandle* c, sbyte* pcaAddress)
    {
        SnmpSession e = new SnmpSession();
        e.client = new CalriLix.Stubs.Snmp.SnmpClient(new string(pcaAddress));
        c->retries = 2;
        c->timeout = 3000;
        c->session = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(e));
        return c;
    }

    internal static unsafe SnmpSession GetSnmpSession(SnmpHandle* c)
    {
        return (SnmpSession)System.Runtime.InteropServices.GCHandle.FromIntPtr(c->session).Target;
    }

    /// <summary>
    /// The syntax of the next variable: 2, 4, 64, 65, 66, 67 or 70.
    /// </summary>
    internal static unsafe int SetHandleSyntax(SnmpHandle* c, int iType)
    {
        if (iType != 2 && iType != 4 && (iType < 64 || iType > 67) && iType != 70)
        {
            return -1;
        }
        GetSnmpSession(c).syntax = iType;
        return 0;
    }

    /// <summary>
    /// The OID of the next variable, as dotted numbers ("1.3.6.1.2.1.1.5.0").
    /// </summary>
    internal static unsafe int SetHandleOid(SnmpHandle* c, sbyte* pcaOid)
    {
        string e = new string(pcaOid);
        string[] h = e.Split('.');
        if (h.Length < 2 || !System.Array.TrueForAll(h, s => uint.TryParse(s, System.Globalization.NumberStyles.None, null, out _)))
        {
            return -1;
        }
        GetSnmpSession(c).oid = e;
        return 0;
    }

    /// <summary>
    /// Queues the variable SetHandleSyntax and SetHandleOid named. How pValue is read:
    /// 129 (GetValue, AddGetValue) keeps pValue for SendHandleGet, which writes the answer by the syntax
    /// the device gave. iSize 0: pValue is a uint*: numbers (INTEGER as its bits, Counter64 its
    /// low 32 bits), IpAddress its 4 bytes in network order (first octet at pValue); an OCTET
    /// STRING answer gives -1. iSize > 0: pValue is a buffer of iSize bytes that gets text, cut to
    /// iSize - 1 bytes and NUL-terminated: numbers in decimal, IpAddress dotted, OCTET STRING its
    /// bytes as they are (a 6-byte MAC needs iSize 7 or more).
    /// The writes read pValue at once (the caller's memory may go after the call). Numbers (2, 65,
    /// 66, 67, 70) are read from a uint* by every write. OCTET STRING: 130 (SetValue, AddSetValue)
    /// NUL-terminated text; 1 (AddValue) iSize bytes, or NUL-terminated text when iSize is 0;
    /// 2 (AddIntegerValue) the uint* in decimal text. IpAddress: 130 dotted text ("255.255.255.0");
    /// 1 and 2 the 4 bytes at pValue (a uint in network order).
    /// </summary>
    internal static unsafe int QueueHandleValue(SnmpHandle* c, void* pValue, int iOperation, int iSize)
    {
        SnmpSession e = GetSnmpSession(c);
        object h = null;
        if (e.oid == null || (iOperation != 129 && iOperation != 130 && iOperation != 1 && iOperation != 2))
        {
            return -1;
        }
        if (iOperation != 129)
        {
            h = ReadSnmpValue(e.syntax, (byte*)pValue, iOperation, iSize);
            if (h == null)
            {
                return -1;
            }
        }
        e.queue.Add(new SnmpQueued { variable = new CalriLix.Stubs.Snmp.SnmpVariable(e.oid, e.syntax, h), value = (System.IntPtr)pValue, operation = iOperation, size = iSize });
        e.oid = null;
        return 0;
    }

    internal static unsafe object ReadSnmpValue(int iType, byte* pValue, int iOperation, int iSize)
    {
        int e = 0;
        byte[] h;
        System.Net.IPAddress l;
        if (iType != 4 && iType != 64)
        {
            return iType == 2 ? (object)(int)*(uint*)pValue : iType == 70 ? (object)(ulong)*(uint*)pValue : *(uint*)pValue;
        }
        if (iOperation == 2 && iType == 4)
        {
            return System.Text.Encoding.ASCII.GetBytes((*(uint*)pValue).ToString());
        }
        if (iOperation == 2 || (iOperation == 1 && iType == 64))
        {
            e = 4;
        }
        else if (iOperation == 1 && iSize > 0)
        {
            e = iSize;
        }
        else
        {
            while (pValue[e] != 0)
            {
                e++;
            }
        }
        h = new byte[e];
        System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)pValue, h, 0, e);
        if (iType == 64 && iOperation == 130)
        {
            if (!System.Net.IPAddress.TryParse(System.Text.Encoding.ASCII.GetString(h), out l) || l.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return null;
            }
            h = l.GetAddressBytes();
        }
        return h;
    }

    /// <summary>
    /// Sends the queued writes as one set request.
    /// </summary>
    internal static unsafe int SendHandleSet(SnmpHandle* c)
    {
        SnmpQueued[] e = TakeSnmpQueue(c, false);
        return GetSnmpSession(c).client.Set(System.Array.ConvertAll(e, q => q.variable));
    }

    /// <summary>
    /// Sends the queued reads as one get request and writes each answer through its pointer (see
    /// QueueHandleValue). On an error status nothing is written.
    /// </summary>
    internal static unsafe int SendHandleGet(SnmpHandle* c)
    {
        SnmpQueued[] e = TakeSnmpQueue(c, true);
        int h = GetSnmpSession(c).client.Get(System.Array.ConvertAll(e, q => q.variable));
        int l;
        for (int i = 0; h == 0 && i < e.Length; i++)
        {
            l = WriteSnmpAnswer(e[i]);
            if (l != 0)
            {
                h = l;
            }
        }
        return h;
    }

    internal static unsafe SnmpQueued[] TakeSnmpQueue(SnmpHandle* c, bool bRead)
    {
        SnmpSession e = GetSnmpSession(c);
        SnmpQueued[] h = e.queue.FindAll(q => (q.operation == 129) == bRead).ToArray();
        e.queue.Clear();
        e.client.Retries = c->retries;
        e.client.TimeoutMs = (int)System.Math.Min(c->timeout, (uint)int.MaxValue);
        return h;
    }

    internal static unsafe int WriteSnmpAnswer(SnmpQueued q)
    {
        object e = q.variable.Value;
        byte[] h = e as byte[];
        int l;
        if (e == null)
        {
            return 2;
        }
        if (q.size <= 0)
        {
            if (h != null && (q.variable.Syntax != 64 || h.Length != 4) || e is string)
            {
                return -1;
            }
            if (h != null)
            {
                System.Runtime.InteropServices.Marshal.Copy(h, 0, q.value, 4);
            }
            else
            {
                *(uint*)q.value = e is int ? (uint)(int)e : e is uint ? (uint)e : (uint)(ulong)e;
            }
            return 0;
        }
        if (h == null || q.variable.Syntax == 64)
        {
            h = System.Text.Encoding.ASCII.GetBytes(h == null ? e.ToString() : string.Join(".", h));
        }
        l = System.Math.Min(h.Length, q.size - 1);
        System.Runtime.InteropServices.Marshal.Copy(h, 0, q.value, l);
        ((byte*)q.value)[l] = 0;
        return 0;
    }

    /// <summary>
    /// Frees the session; the handle's memory stays the caller's.
    /// </summary>
    internal static unsafe void DestroySnmpHandle(SnmpHandle* c)
    {
        if (c->session != System.IntPtr.Zero)
        {
            System.Runtime.InteropServices.GCHandle.FromIntPtr(c->session).Free();
            c->session = System.IntPtr.Zero;
        }
    }

    /// <summary>
    /// The time in milliseconds each try waits for its answer.
    /// </summary>
    internal static unsafe void SetHandleTimeout(SnmpHandle* c, uint iTimeout)
    {
        c->timeout = iTimeout;
    }

    internal static unsafe void SetHandleReadCommunity(SnmpHandle* c, sbyte* pcaCommunity)
    {
        GetSnmpSession(c).client.ReadCommunity = new string(pcaCommunity);
    }

    internal static unsafe void SetHandleWriteCommunity(SnmpHandle* c, sbyte* pcaCommunity)
    {
        GetSnmpSession(c).client.WriteCommunity = new string(pcaCommunity);
    }
}
