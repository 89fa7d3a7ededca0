// Stand-in for the SNMP library the native code linked: one SNMP v2c message and its BER form,
// shared by the client and the device stand-in's agent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace CalriLix.Stubs.Snmp
{
    /// <summary>
    /// Version 1 is v2c. Type is the PDU tag: 0xA0 get, 0xA2 response, 0xA3 set.
    /// </summary>
    internal class SnmpMessage
    {
        public const int GetRequest = 0xA0, Response = 0xA2, SetRequest = 0xA3;

        public int Version = 1;
        public string Community;
        public int Type;
        public int RequestId;
        public int ErrorStatus;
        public int ErrorIndex;
        public List<SnmpVariable> Variables = new List<SnmpVariable>();

        public byte[] Encode()
        {
            byte[][] bindings = Variables.Select(v => Tlv(0x30, Oid(v.Oid), Value(v.Syntax, v.Value))).ToArray();
            return Tlv(0x30, Number(2, Version, false), Tlv(4, Encoding.UTF8.GetBytes(Community)),
                Tlv(Type, Number(2, RequestId, false), Number(2, ErrorStatus, false), Number(2, ErrorIndex, false), Tlv(0x30, bindings)));
        }

        /// <summary>
        /// The message in the first length bytes of data, or null when they hold none.
        /// </summary>
        public static SnmpMessage Decode(byte[] data, int length)
        {
            try
            {
                SnmpMessage m = new SnmpMessage();
                int p = 0, s, e, end;
                Expect(0x30, data, ref p, length, out s, out end);
                p = s;
                m.Version = Integer(data, ref p, end);
                Expect(4, data, ref p, end, out s, out e);
                m.Community = Encoding.UTF8.GetString(data, s, e - s);
                m.Type = Read(data, ref p, end, out s, out end);
                p = s;
                m.RequestId = Integer(data, ref p, end);
                m.ErrorStatus = Integer(data, ref p, end);
                m.ErrorIndex = Integer(data, ref p, end);
                Expect(0x30, data, ref p, end, out s, out e);
                for (p = s; p < e;)
                {
                    int bs, be, vs, ve;
                    Expect(0x30, data, ref p, e, out bs, out be);
                    int q = bs;
                    Expect(6, data, ref q, be, out vs, out ve);
                    string oid = (string)Value(6, data, vs, ve);
                    int tag = Read(data, ref q, be, out vs, out ve);
                    m.Variables.Add(new SnmpVariable(oid, tag, Value(tag, data, vs, ve)));
                }
                return m;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static byte[] Tlv(int tag, params byte[][] parts)
        {
            int n = parts.Sum(p => p.Length);
            List<byte> o = new List<byte> { (byte)tag };
            if (n < 0x80)
            {
                o.Add((byte)n);
            }
            else
            {
                List<byte> l = new List<byte>();
                for (int k = n; k > 0; k >>= 8)
                    l.Insert(0, (byte)k);
                o.Add((byte)(0x80 | l.Count));
                o.AddRange(l);
            }
            foreach (byte[] p in parts)
                o.AddRange(p);
            return o.ToArray();
        }

        // v is the value's bits; unsigned ones get a leading zero byte so they stay positive.
        static byte[] Number(int tag, long v, bool unsigned)
        {
            List<byte> b = new List<byte>();
            for (int i = 0; i < 8; i++)
                b.Insert(0, (byte)(v >> (8 * i)));
            if (unsigned)
                b.Insert(0, 0);
            while (b.Count > 1 && ((b[0] == 0 && b[1] < 0x80) || (b[0] == 0xFF && b[1] >= 0x80)))
                b.RemoveAt(0);
            return Tlv(tag, b.ToArray());
        }

        static byte[] Oid(string oid)
        {
            uint[] a = oid.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
            if (a.Length < 2)
                throw new FormatException("OID " + oid);
            List<byte> b = new List<byte>();
            for (int i = 1; i < a.Length; i++)
            {
                uint v = i == 1 ? a[0] * 40 + a[1] : a[i];
                List<byte> s = new List<byte> { (byte)(v & 0x7F) };
                for (v >>= 7; v > 0; v >>= 7)
                    s.Insert(0, (byte)(0x80 | (v & 0x7F)));
                b.AddRange(s);
            }
            return Tlv(6, b.ToArray());
        }

        static byte[] Value(int syntax, object value)
        {
            switch (syntax)
            {
                case 2: return Number(2, unchecked((int)Convert.ToInt64(value)), false);
                case 65: case 66: case 67: return Number(syntax, unchecked((uint)Convert.ToInt64(value)), true);
                case 70: return Number(70, unchecked((long)(value is ulong u ? u : (ulong)Convert.ToInt64(value))), true);
                case 4: return Tlv(4, value as byte[] ?? Encoding.UTF8.GetBytes(value.ToString()));
                case 64: return Tlv(64, value as byte[] ?? IPAddress.Parse(value.ToString()).GetAddressBytes());
                case 6: return Oid(value.ToString());
                default: return Tlv(value == null ? syntax : 5);
            }
        }

        static object Value(int tag, byte[] d, int s, int e)
        {
            long v = tag == 2 && e > s && d[s] >= 0x80 ? -1 : 0;
            for (int i = s; i < e && tag != 4 && tag != 64 && tag != 6; i++)
                v = (v << 8) | d[i];
            switch (tag)
            {
                case 2: return (int)v;
                case 65: case 66: case 67: return (uint)v;
                case 70: return (ulong)v;
                case 4: case 64: return d.Skip(s).Take(e - s).ToArray();
                case 6:
                    List<ulong> arcs = new List<ulong>();
                    ulong a = 0;
                    for (int i = s; i < e; i++)
                    {
                        a = (a << 7) | (uint)(d[i] & 0x7F);
                        if (d[i] < 0x80)
                        {
                            arcs.Add(a);
                            a = 0;
                        }
                    }
                    ulong first = Math.Min(arcs[0] / 40, 2);
                    return first + "." + (arcs[0] - 40 * first) + string.Concat(arcs.Skip(1).Select(x => "." + x));
                default: return null;
            }
        }

        static int Read(byte[] d, ref int p, int end, out int s, out int e)
        {
            int tag = d[p++];
            int n = d[p++];
            if (n >= 0x80)
            {
                int k = n & 0x7F;
                for (n = 0; k > 0; k--)
                    n = (n << 8) | d[p++];
            }
            s = p;
            e = p + n;
            if (n < 0 || e > end)
                throw new FormatException("BER length");
            p = e;
            return tag;
        }

        static void Expect(int tag, byte[] d, ref int p, int end, out int s, out int e)
        {
            if (Read(d, ref p, end, out s, out e) != tag)
                throw new FormatException("BER tag");
        }

        static int Integer(byte[] d, ref int p, int end)
        {
            int s, e;
            Expect(2, d, ref p, end, out s, out e);
            return (int)Value(2, d, s, e);
        }
    }
}
