/// <summary>
/// The device value table on a CCobraSNMP: values cached by (id, ix, iy).
/// The int flag of the value functions means "refresh": non-zero, the cached copy is not trusted,
/// so a read or bulk add goes to the device even when the value is cached, and a write leaves
/// the value invalidated so that its next read asks the device. 0 uses the cache: a read goes to
/// the device only when the value is not cached or was invalidated, and a written value stays
/// cached. InvalidateValue forgets the cached copy whatever the flag.
/// </summary>
internal partial class Module1
{
    // An id the device value table does not hold (as the device's noSuchName), a write of a value
    // neither stored nor read (a request that cannot be made), and the room for a read text.
    internal const int NoSuchValueId = 2;
    internal const int NoStoredValue = -1;
    private const int OctetsSize = 256;

    /// <summary>
    /// Opens the device at pcaAddress: its SnmpHandle first, then the managed value cache. c comes
    /// from @new((ulong)sizeof(CCobraSNMP)); DeleteSnmpObject frees both.
    /// </summary>
    internal static unsafe CCobraSNMP* ConstructCobraSnmp(CCobraSNMP* c, sbyte* pcaAddress)
    {
        c->handle = ConstructSnmpHandle((SnmpHandle*)@new((ulong)sizeof(SnmpHandle)), pcaAddress);
        c->table = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(new CobraValueTable()));
        c->delay = 0;
        return c;
    }

    /// <summary>
    /// The milliseconds to wait between the end of one request and the start of the next.
    /// </summary>
    internal static unsafe void SetDelay(CCobraSNMP* c, int iDelay)
    {
        c->delay = iDelay;
    }

    /// <summary>
    /// Frees the value cache; DestroySnmp has already deleted the handle.
    /// </summary>
    internal static unsafe void DestroyValueTable(CCobraSNMP* c)
    {
        if (c->table != System.IntPtr.Zero)
        {
            System.Runtime.InteropServices.GCHandle.FromIntPtr(c->table).Free();
        }
        c->table = System.IntPtr.Zero;
        c->handle = null;
    }

    internal static unsafe uint GetTxCount(CCobraSNMP* c)
    {
        long v = 0;
        GetValue(c, 14, 0, 0, 0, &v);
        return (uint)v;
    }

    internal static unsafe uint GetRxCount(CCobraSNMP* c)
    {
        long v = 0;
        GetValue(c, 16, 0, 0, 0, &v);
        return (uint)v;
    }

    /// <summary>
    /// A number at (id, ix, iy); flag as on the class. Returns 0, or the error of the read, leaving
    /// *pValue unchanged.
    /// </summary>
    internal static unsafe int GetValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy, long* pValue)
    {
        CobraValueTable.Entry h;
        int e = Fetch(c, id, flag, ix, iy, out h);
        if (e == 0)
        {
            *pValue = h.Value;
        }
        return e;
    }

    /// <summary>
    /// A value as NUL-terminated text of at most iSize bytes: a MAC as 00:50:C2:00:00:02, an
    /// IpAddress dotted, another OCTET STRING as it is, a number in decimal. Flag as on the class.
    /// </summary>
    internal static unsafe int GetText(CCobraSNMP* c, uint id, int flag, uint ix, uint iy, sbyte* pcaText, int iSize)
    {
        CobraValueTable.Entry h;
        int e = Fetch(c, id, flag, ix, iy, out h);
        if (e != 0)
        {
            return e;
        }
        CobraValueTable.Variable v = CobraValueTable.Variables[id];
        byte[] text;
        if (v.Syntax == 4 && v.Size == 6)
        {
            text = System.Text.Encoding.ASCII.GetBytes(System.BitConverter.ToString(h.Octets).Replace('-', ':'));
        }
        else if (v.Syntax == 64)
        {
            text = System.Text.Encoding.ASCII.GetBytes(string.Join(".", h.Octets));
        }
        else if (v.Syntax == 4)
        {
            text = h.Octets;
        }
        else
        {
            text = System.Text.Encoding.ASCII.GetBytes(h.Value.ToString());
        }
        int l = System.Math.Min(text.Length, iSize - 1);
        System.Runtime.InteropServices.Marshal.Copy(text, 0, (System.IntPtr)pcaText, l);
        pcaText[l] = 0;
        return 0;
    }

    /// <summary>
    /// Only stores the value to write: it is the cached value until WriteValue sends it.
    /// </summary>
    internal static unsafe int SetValue(CCobraSNMP* c, uint id, long value, uint ix, uint iy)
    {
        CobraValueTable.Entry h = Table(c).Find(id, ix, iy);
        h.Value = value;
        h.Valid = true;
        return 0;
    }

    /// <summary>
    /// Stores a text value to write: a MAC as six hex octets, an IpAddress dotted, another OCTET
    /// STRING as it is, a number in decimal. Returns 0, or 32 when the text does not parse.
    /// </summary>
    internal static unsafe int SetText(CCobraSNMP* c, uint id, sbyte* pcaText, uint ix, uint iy)
    {
        CobraValueTable.Variable v;
        if (!CobraValueTable.Variables.TryGetValue(id, out v))
        {
            return NoSuchValueId;
        }
        byte[] octets = new byte[v.Syntax == 64 ? 4 : 6];
        uint u = 0;
        int e = 0;
        fixed (byte* p = octets)
        {
            if (v.Syntax == 4 && v.Size == 6)
            {
                e = ParseMac(null, pcaText, p);
            }
            else if (v.Syntax == 64)
            {
                e = ParseOctets(null, pcaText, p, 4, 0, 0) == 4 ? 0 : 32;
            }
            else if (v.Syntax == 4)
            {
                octets = System.Text.Encoding.Default.GetBytes(new string(pcaText));
            }
            else
            {
                e = StringToUInt(null, pcaText, &u, 0);
            }
        }
        if (e == 0)
        {
            CobraValueTable.Entry h = Table(c).Find(id, ix, iy);
            h.Octets = octets;
            h.Value = u;
            h.Valid = true;
        }
        return e;
    }

    /// <summary>
    /// Sends the stored value. Returns 0 when the device took it, else the error (the value stays
    /// stored, so it may be written again). Flag as on the class.
    /// </summary>
    internal static unsafe int WriteValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy)
    {
        return Exchange(c, new System.Collections.Generic.List<(uint, uint, uint)> { (id, ix, iy) }, true, flag);
    }

    /// <summary>
    /// Forgets the cached value (whatever the flag), so the next read goes to the device.
    /// </summary>
    internal static unsafe int InvalidateValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy)
    {
        Table(c).Find(id, ix, iy).Valid = false;
        return 0;
    }

    internal static unsafe int BeginBulkRead(CCobraSNMP* c)
    {
        Table(c).Bulk.Clear();
        return 0;
    }

    /// <summary>
    /// Adds a value to the bulk read when it is not cached, or always when flag is non-zero.
    /// </summary>
    internal static unsafe int AddBulkValue(CCobraSNMP* c, uint id, int flag, uint ix, uint iy)
    {
        CobraValueTable t = Table(c);
        if (flag != 0 || !t.Find(id, ix, iy).Valid)
        {
            t.Bulk.Add((id, ix, iy));
        }
        return 0;
    }

    /// <summary>
    /// Reads every value added since BeginBulkRead in one request.
    /// </summary>
    internal static unsafe int EndBulkRead(CCobraSNMP* c)
    {
        CobraValueTable t = Table(c);
        int e = t.Bulk.Count == 0 ? 0 : Exchange(c, t.Bulk, false, 0);
        t.Bulk.Clear();
        return e;
    }

    /// <summary>
    /// A transmitter's channels per bundle (0 when it cannot be read).
    /// </summary>
    internal static unsafe uint GetTxChannelsPerBundle(CCobraSNMP* c, uint ix)
    {
        long v = 0;
        GetValue(c, 6, 0, ix, 0, &v);
        return (uint)v;
    }

    /// <summary>
    /// A receiver's channels per bundle (0 when it cannot be read).
    /// </summary>
    internal static unsafe uint GetRxChannelsPerBundle(CCobraSNMP* c, uint ix)
    {
        long v = 0;
        GetValue(c, 11, 0, ix, 0, &v);
        return (uint)v;
    }

    /// <summary>
    /// Writes a transmitter's stored sub count, unicast mode and maximum, and each channel's sub
    /// map and sub format, in one request. Flag as on the class.
    /// </summary>
    internal static unsafe int WriteTxChannels(CCobraSNMP* c, uint ix, int flag)
    {
        System.Collections.Generic.List<(uint, uint, uint)> keys = new System.Collections.Generic.List<(uint, uint, uint)> { (3, ix, 0), (4, ix, 0), (5, ix, 0) };
        uint r = GetTxChannelsPerBundle(c, ix);
        for (uint i = 0; i < r; i++)
        {
            keys.Add((0, ix, i));
            keys.Add((1, ix, i));
        }
        return Exchange(c, keys, true, flag);
    }

    /// <summary>
    /// Writes each stored sub map of a receiver in one request (its sub formats are read-only).
    /// Flag as on the class.
    /// </summary>
    internal static unsafe int WriteRxChannels(CCobraSNMP* c, uint ix, int flag)
    {
        System.Collections.Generic.List<(uint, uint, uint)> keys = new System.Collections.Generic.List<(uint, uint, uint)>();
        uint r = GetRxChannelsPerBundle(c, ix);
        for (uint i = 0; i < r; i++)
        {
            keys.Add((8, ix, i));
        }
        return Exchange(c, keys, true, flag);
    }

    private static unsafe CobraValueTable Table(CCobraSNMP* c)
    {
        return (CobraValueTable)System.Runtime.InteropServices.GCHandle.FromIntPtr(c->table).Target;
    }

    /// <summary>
    /// The cached entry of (id, ix, iy), read from the device first when flag is non-zero or it is
    /// not cached.
    /// </summary>
    private static unsafe int Fetch(CCobraSNMP* c, uint id, int flag, uint ix, uint iy, out CobraValueTable.Entry h)
    {
        h = Table(c).Find(id, ix, iy);
        if (flag == 0 && h.Valid)
        {
            return 0;
        }
        return Exchange(c, new System.Collections.Generic.List<(uint, uint, uint)> { (id, ix, iy) }, false, 0);
    }

    /// <summary>
    /// One request for the keys: a get that caches each answer, or a set of each stored value
    /// (after which a non-zero flag invalidates them). The delay is kept before it is sent.
    /// </summary>
    private static unsafe int Exchange(CCobraSNMP* c, System.Collections.Generic.List<(uint, uint, uint)> keys, bool write, int flag)
    {
        CobraValueTable t = Table(c);
        SnmpHandle* s = c->handle;
        foreach ((uint id, uint ix, uint iy) in keys)
        {
            if (!CobraValueTable.Variables.ContainsKey(id))
            {
                return NoSuchValueId;
            }
            if (write && !t.Find(id, ix, iy).Valid)
            {
                return NoStoredValue;
            }
        }
        // SendHandleGet writes each answer through the pointer queued with it: numbers and an IpAddress's
        // four octets through a uint*, an OCTET STRING's bytes into a buffer of OctetsSize.
        byte* block = (byte*)@new((ulong)(keys.Count * OctetsSize));
        int e = 0;
        for (int k = 0; k < keys.Count && e == 0; k++)
        {
            (uint id, uint ix, uint iy) = keys[k];
            CobraValueTable.Variable v = CobraValueTable.Variables[id];
            CobraValueTable.Entry h = t.Find(id, ix, iy);
            byte* value = block + k * OctetsSize;
            byte[] octets = new byte[(h.Octets == null ? 0 : h.Octets.Length) + 1];
            h.Octets?.CopyTo(octets, 0);
            *(uint*)value = (uint)h.Value;
            fixed (byte* oid = System.Text.Encoding.ASCII.GetBytes(CobraValueTable.Oid(v, ix, iy) + "\0"), p = octets)
            {
                if (v.Syntax == 4 && !write)
                {
                    e = AddGetValue(s, (sbyte*)oid, v.Syntax, (sbyte*)value, OctetsSize);
                }
                else if (!write)
                {
                    e = AddGetValue(s, (sbyte*)oid, v.Syntax, (uint*)value);
                }
                else if (v.Syntax == 2)
                {
                    e = AddSetValue(s, (sbyte*)oid, v.Syntax, (uint*)value);
                }
                else
                {
                    e = AddValue(s, (sbyte*)oid, v.Syntax, (sbyte*)p, octets.Length - 1);
                }
            }
        }
        if (e == 0)
        {
            t.Pace(c->delay);
            e = write ? SendHandleSet(s) : SendHandleGet(s);
            t.Sent();
        }
        for (int k = 0; k < keys.Count && e == 0; k++)
        {
            (uint id, uint ix, uint iy) = keys[k];
            CobraValueTable.Variable v = CobraValueTable.Variables[id];
            CobraValueTable.Entry h = t.Find(id, ix, iy);
            byte* value = block + k * OctetsSize;
            if (!write && v.Syntax == 2)
            {
                h.Value = *(int*)value;
            }
            else if (!write)
            {
                h.Octets = new byte[v.Syntax == 64 ? 4 : v.Size != 0 ? v.Size : new string((sbyte*)value).Length];
                System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)value, h.Octets, 0, h.Octets.Length);
            }
            h.Valid = !write || flag == 0;
        }
        delete(block);
        return e;
    }
}
