// Stand-in for a CalriLix device: its value table, as design.md lists it, and the values the
// monitor's columns read.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using CalriLix.Stubs.Snmp;

namespace CalriLix.Stubs.Device
{
    public partial class DeviceStandIn
    {
        /// <summary>
        /// The subtree of the monitor's own OIDs.
        /// </summary>
        internal const string P = "1.3.6.1.4.1.2680.1";
        internal const string SysDescr = "1.3.6.1.2.1.1.1.0", SysUpTime = "1.3.6.1.2.1.1.3.0", SysName = "1.3.6.1.2.1.1.5.0";
        internal const string HwType = P + ".1.1.10.0", MacAddress = P + ".2.5.0", Errors = P + ".1.3.4.0";

        class Value
        {
            public int Syntax;
            public object Data;
            public bool Writable;
            public int Size;
        }

        readonly Dictionary<string, Value> o_values = new Dictionary<string, Value>();
        readonly Stopwatch o_clock = new Stopwatch();

        void Add(string oid, int syntax, object data, bool writable, int size = 0)
        {
            o_values[oid] = new Value { Syntax = syntax, Data = data, Writable = writable, Size = size };
        }

        void AddValues(int tx, int rx, int channels)
        {
            for (int x = 1; x <= Math.Max(tx, rx); x++)
            {
                for (int y = 1; y <= channels; y++)
                {
                    if (x <= tx)
                    {
                        Add(P + ".3.2.1.2." + x + "." + y, 2, (x - 1) * channels + y - 1, true);
                        Add(P + ".3.2.1.3." + x + "." + y, 2, 0x1000, true);
                    }
                    if (x <= rx)
                    {
                        Add(P + ".4.2.1.2." + x + "." + y, 2, (x - 1) * channels + y - 1, true);
                        Add(P + ".4.2.1.3." + x + "." + y, 2, 0x1000, false);
                    }
                }
                if (x <= tx)
                {
                    Add(P + ".3.1.1.2." + x, 2, x, true);
                    Add(P + ".3.1.1.3." + x, 2, channels, true);
                    Add(P + ".3.1.1.4." + x, 2, 0, true);
                    Add(P + ".3.1.1.5." + x, 2, 4, true);
                    Add(P + ".3.1.1.6." + x, 2, channels, false);
                    Add(P + ".3.1.1.7." + x, 2, 1, false);
                }
                if (x <= rx)
                {
                    Add(P + ".4.1.1.2." + x, 2, x, true);
                    Add(P + ".4.1.1.6." + x, 2, channels, false);
                    Add(P + ".4.1.1.7." + x, 2, 1, false);
                }
            }
            Add(P + ".2.1.0", 2, 1024, true);
            Add(P + ".2.2.0", 2, tx, false);
            Add(P + ".2.3.0", 2, 0, true);
            Add(P + ".2.4.0", 2, rx, false);
            Add(MacAddress, 4, null, false, 6);
            Add(P + ".5.1.0", 2, 0, false);
            Add(HwType, 2, null, false);
            Add(P + ".5.2.0", 2, 100, true);
            Add(P + ".6.1.0", 2, 0, true);
            Add(P + ".6.2.0", 2, 9600, true);
            Add(P + ".6.3.0", 2, 100, true);
            Add(P + ".6.4.0", 4, new byte[6], true, 6);
            Add(P + ".6.5.0", 4, new byte[6], true, 6);
            Add(P + ".2.6.0", 2, 0, true);
            Add(P + ".2.7.0", 2, 0, true);
            Add(P + ".2.8.0", 2, 0, true);
            Add(P + ".2.9.0", 2, 5000, false);
            Add("1.3.6.1.2.1.1.6.0", 4, Encoding.ASCII.GetBytes("Lab"), true);
            Add(SysName, 4, null, true);
            Add(P + ".2.10.0", 64, new byte[] { 255, 255, 255, 0 }, true, 4);
            Add("1.3.6.1.2.1.1.4.0", 4, new byte[0], true);
            Add(SysDescr, 4, null, false);
            Add(SysUpTime, 67, null, false);
            Add(P + ".1.3.3.0", 2, 0, false);
            Add(Errors, 65, null, false);
        }

        /// <summary>
        /// The value the device has at oid (a copy), or null when it has none. sysName, the
        /// hardware type and the MAC come from Name, HardwareType and Mac, sysDescr names
        /// FirmwareVersion; sysUpTime counts hundredths of a second from the first Start, Errors
        /// one a second.
        /// </summary>
        internal SnmpVariable ReadValue(string oid)
        {
            lock (o_values)
            {
                Value v;
                if (!o_values.TryGetValue(oid, out v))
                    return null;
                object data = v.Data is byte[] b ? b.Clone() : v.Data;
                switch (oid)
                {
                    case SysUpTime: data = (uint)(o_clock.ElapsedMilliseconds / 10); break;
                    case Errors: data = (uint)(o_clock.ElapsedMilliseconds / 1000); break;
                    case SysName: data = Encoding.ASCII.GetBytes(Name); break;
                    case SysDescr: data = Encoding.ASCII.GetBytes("CalriLix device stand-in, firmware " + FirmwareVersion); break;
                    case HwType: data = HardwareType; break;
                    case MacAddress: data = Mac.Split(':').Select(h => Convert.ToByte(h, 16)).ToArray(); break;
                }
                return new SnmpVariable(oid, v.Syntax, data);
            }
        }

        /// <summary>
        /// Stores a value with no access check (adding oid read-only when the device has none), as
        /// the device itself changes it.
        /// </summary>
        internal void SetValue(string oid, int syntax, object data)
        {
            lock (o_values)
            {
                if (!o_values.ContainsKey(oid))
                    Add(oid, syntax, null, false);
                o_values[oid].Syntax = syntax;
                o_values[oid].Data = data;
                if (oid == SysName)
                    Name = Encoding.ASCII.GetString((byte[])data);
            }
        }

        /// <summary>
        /// An SNMP set of several values: all are stored, or none and the error status with the
        /// 1-based index of the first refused one.
        /// </summary>
        internal int WriteValues(IList<SnmpVariable> variables, out int index)
        {
            lock (o_values)
            {
                for (index = 1; index <= variables.Count; index++)
                {
                    SnmpVariable s = variables[index - 1];
                    Value v;
                    if (!o_values.TryGetValue(s.Oid, out v))
                        return 11;
                    if (!v.Writable)
                        return 17;
                    if (s.Syntax != v.Syntax)
                        return 7;
                    if (v.Size != 0 && ((byte[])s.Value).Length != v.Size)
                        return 9;
                }
                index = 0;
                foreach (SnmpVariable s in variables)
                    SetValue(s.Oid, s.Syntax, s.Value);
                return 0;
            }
        }

        /// <summary>
        /// A get's answer for an OID the device has not: noSuchInstance (129) when it has others
        /// of the same object, else noSuchObject (128).
        /// </summary>
        int Missing(string oid)
        {
            string parent = oid.Substring(0, Math.Max(oid.LastIndexOf('.'), 0)) + ".";
            lock (o_values)
                return o_values.Keys.Any(k => k.StartsWith(parent)) ? 129 : 128;
        }
    }
}
