using System.Collections.Generic;

/// <summary>
/// The managed side of a CCobraSNMP: its cached values by (id, ix, iy), the values added to a bulk
/// read, and the time of its last request. Ids map to OIDs by the device value table.
/// </summary>
internal class CobraValueTable
{
    internal const string P = Module1.MonitorOid;

    /// <summary>
    /// One id: the OID before its indices, how many indices follow (X, then Y), the syntax, and
    /// the size of an OCTET STRING of fixed length (6 for a MAC).
    /// </summary>
    internal class Variable
    {
        internal Variable(string oid, int indices, int syntax, int size = 0)
        {
            Oid = oid;
            Indices = indices;
            Syntax = syntax;
            Size = size;
        }

        internal string Oid;
        internal int Indices;
        internal int Syntax;
        internal int Size;
    }

    /// <summary>
    /// A cached value: a number, or the octets of an OCTET STRING or IpAddress.
    /// </summary>
    internal class Entry
    {
        internal bool Valid;
        internal long Value;
        internal byte[] Octets;
    }

    internal static readonly Dictionary<uint, Variable> Variables = new Dictionary<uint, Variable>
    {
        { 0, new Variable(P + ".3.2.1.2", 2, 2) },
        { 1, new Variable(P + ".3.2.1.3", 2, 2) },
        { 2, new Variable(P + ".3.1.1.2", 1, 2) },
        { 3, new Variable(P + ".3.1.1.3", 1, 2) },
        { 4, new Variable(P + ".3.1.1.4", 1, 2) },
        { 5, new Variable(P + ".3.1.1.5", 1, 2) },
        { 6, new Variable(P + ".3.1.1.6", 1, 2) },
        { 7, new Variable(P + ".3.1.1.7", 1, 2) },
        { 8, new Variable(P + ".4.2.1.2", 2, 2) },
        { 9, new Variable(P + ".4.2.1.3", 2, 2) },
        { 10, new Variable(P + ".4.1.1.2", 1, 2) },
        { 11, new Variable(P + ".4.1.1.6", 1, 2) },
        { 12, new Variable(P + ".4.1.1.7", 1, 2) },
        { 13, new Variable(P + ".2.1.0", 0, 2) },
        { 14, new Variable(P + ".2.2.0", 0, 2) },
        { 15, new Variable(P + ".2.3.0", 0, 2) },
        { 16, new Variable(P + ".2.4.0", 0, 2) },
        { 17, new Variable(P + ".2.5.0", 0, 4, 6) },
        { 18, new Variable(P + ".5.1.0", 0, 2) },
        { 19, new Variable(P + ".1.1.10.0", 0, 2) },
        { 20, new Variable(P + ".5.2.0", 0, 2) },
        { 32, new Variable(P + ".6.1.0", 0, 2) },
        { 33, new Variable(P + ".6.2.0", 0, 2) },
        { 34, new Variable(P + ".6.3.0", 0, 2) },
        { 35, new Variable(P + ".6.4.0", 0, 4, 6) },
        { 36, new Variable(P + ".6.5.0", 0, 4, 6) },
        { 40, new Variable(P + ".2.6.0", 0, 2) },
        { 41, new Variable(P + ".2.7.0", 0, 2) },
        { 42, new Variable(P + ".2.8.0", 0, 2) },
        { 43, new Variable(P + ".2.9.0", 0, 2) },
        { 44, new Variable("1.3.6.1.2.1.1.6.0", 0, 4) },
        { 45, new Variable("1.3.6.1.2.1.1.5.0", 0, 4) },
        { 48, new Variable(P + ".2.10.0", 0, 64) },
        { 50, new Variable("1.3.6.1.2.1.1.4.0", 0, 4) },
    };

    /// <summary>
    /// The OID of an id at (ix, iy): X = ix + 1 and Y = iy + 1 follow as the id has indices.
    /// </summary>
    internal static string Oid(Variable v, uint ix, uint iy)
    {
        string oid = v.Oid;
        if (v.Indices > 0)
        {
            oid += "." + (ix + 1);
        }
        if (v.Indices > 1)
        {
            oid += "." + (iy + 1);
        }
        return oid;
    }

    internal Entry Find(uint id, uint ix, uint iy)
    {
        Entry e;
        if (!o_Entries.TryGetValue((id, ix, iy), out e))
        {
            e = new Entry();
            o_Entries[(id, ix, iy)] = e;
        }
        return e;
    }

    /// <summary>
    /// Waits until iDelay milliseconds have passed since the last request ended.
    /// </summary>
    internal void Pace(int iDelay)
    {
        long wait = iDelay - o_Since.ElapsedMilliseconds;
        if (o_Since.IsRunning && wait > 0)
        {
            System.Threading.Thread.Sleep((int)wait);
        }
    }

    internal void Sent()
    {
        o_Since.Restart();
    }

    internal List<(uint, uint, uint)> Bulk = new List<(uint, uint, uint)>();

    private Dictionary<(uint, uint, uint), Entry> o_Entries = new Dictionary<(uint, uint, uint), Entry>();

    private System.Diagnostics.Stopwatch o_Since = new System.Diagnostics.Stopwatch();
}
