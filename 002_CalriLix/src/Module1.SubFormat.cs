/// <summary>
/// The configuration screens' rules: the sub-format and mode-rate choices on a CG_SubFormat, the
/// ranges the screens check, the values' text and the generic SNMP dialog's variables.
/// </summary>
internal partial class Module1
{
    // The mode rates the advanced screen offers, the even forms first, then each + 257.
    internal static readonly int[] ModeRates = { 768, 1024, 1280, 1536, 1025, 1281, 1537, 1793 };

    // The generic SNMP dialog's Group and Type lists, in the order GenericSnmpRW.xaml holds them.
    internal static readonly string[] SnmpGroups = { "Transmitter", "Receiver", "System", "Conductor", "Serial" };
    internal static readonly int[] SnmpSyntaxes = { 2, 4, 64, 65, 66, 67, 70 };

    // The device's variables: group, name, OID template (P the monitor's subtree, X the
    // transmitter or receiver, Y the channel), syntax and access.
    internal const string MonitorOid = "1.3.6.1.4.1.2680.1";
    internal static readonly string[] SnmpVariables =
    {
        "Transmitter TxSubMap P.3.2.1.2.X.Y 2 rw",
        "Transmitter TxSubFormat P.3.2.1.3.X.Y 2 rw",
        "Transmitter TxBundle P.3.1.1.2.X 2 rw",
        "Transmitter TxSubCount P.3.1.1.3.X 2 rw",
        "Transmitter TxUnicastMode P.3.1.1.4.X 2 rw",
        "Transmitter TxMaxUnicast P.3.1.1.5.X 2 rw",
        "Transmitter TxChannels P.3.1.1.6.X 2 ro",
        "Transmitter TxStatus P.3.1.1.7.X 2 ro",
        "Receiver RxSubMap P.4.2.1.2.X.Y 2 rw",
        "Receiver RxSubFormat P.4.2.1.3.X.Y 2 ro",
        "Receiver RxBundle P.4.1.1.2.X 2 rw",
        "Receiver RxChannels P.4.1.1.6.X 2 ro",
        "Receiver RxStatus P.4.1.1.7.X 2 ro",
        "System ModeRate P.2.1.0 2 rw",
        "System TxCount P.2.2.0 2 ro",
        "System Persistence P.2.3.0 2 rw",
        "System RxCount P.2.4.0 2 ro",
        "System MacAddress P.2.5.0 4 ro",
        "Conductor ConductorStatus P.5.1.0 2 ro",
        "System HardwareType P.1.1.10.0 2 ro",
        "Conductor ConductorPriority P.5.2.0 2 rw",
        "Serial SerialFormat P.6.1.0 2 rw",
        "Serial SerialBaud P.6.2.0 2 rw",
        "Serial SerialPPeriod P.6.3.0 2 rw",
        "Serial SerialRxMAC P.6.4.0 4 rw",
        "Serial SerialTxMAC P.6.5.0 4 rw",
        "System ProcMode P.2.6.0 2 rw",
        "System TagEnable P.2.7.0 2 rw",
        "System HmiMode P.2.8.0 2 rw",
        "System FreeCycles P.2.9.0 2 ro",
        "System Location 1.3.6.1.2.1.1.6.0 4 rw",
        "System Name 1.3.6.1.2.1.1.5.0 4 rw",
        "System NetMask P.2.10.0 64 rw",
        "System Contact 1.3.6.1.2.1.1.4.0 4 rw",
    };

    /// <summary>
    /// The sub-format word of a choice: three sample widths (16, 20, 24 bit in bits 0 and 1) for
    /// each delay code (bits 16 to 18); code 6, the last three choices, is the 23 ms delay.
    /// </summary>
    internal static int SubFormatWord(int iChoice)
    {
        return ((iChoice / 3) << 16) | (iChoice % 3);
    }

    internal static string SubFormatName(int iChoice)
    {
        string delay = iChoice / 3 == 6 ? "23 ms" : "delay " + (iChoice / 3 + 1);
        return (16 + 4 * (iChoice % 3)) + " bit, " + delay;
    }

    /// <summary>
    /// The value a channel takes for a sub-format word at a mode rate: ComputeSubFormat's rate and
    /// delay bits with the word's sample width. A value read from a channel is a word too, so this
    /// also moves a channel's value to another rate.
    /// </summary>
    internal static unsafe int SubFormatValue(CG_SubFormat* c, int iModeRate, int iSubFormat)
    {
        return ComputeSubFormat(c, iModeRate, iSubFormat) | (iSubFormat & 3);
    }

    /// <summary>
    /// The choice, below iSize, whose value at the mode rate is iValue, or -1 when none is.
    /// </summary>
    internal static unsafe int SubFormatChoice(CG_SubFormat* c, int iModeRate, int iValue, int iSize)
    {
        for (int i = 0; i < iSize; i++)
        {
            if (SubFormatValue(c, iModeRate, SubFormatWord(i)) == iValue)
            {
                return i;
            }
        }
        return -1;
    }

    internal static unsafe string SubFormatText(CG_SubFormat* c, int iModeRate, int iValue, int iSize)
    {
        int e = SubFormatChoice(c, iModeRate, iValue, iSize);
        return e < 0 ? iValue.ToString() : SubFormatName(e);
    }

    /// <summary>
    /// Writes a mode rate that differs from the device's and moves every transmitter channel's sub
    /// format to it through UpdateAllChannels; the same rate writes nothing. Returns 0 or the
    /// first error.
    /// </summary>
    internal static unsafe int WriteModeRate(CG_SubFormat* c, CCobraSNMP* pSNMP, int iModeRate)
    {
        long value;
        int e;
        InvalidateValue(pSNMP, 13, 0, 0, 0);
        e = GetValue(pSNMP, 13, 0, 0, 0, &value);
        if (e != 0 || value == iModeRate)
        {
            return e;
        }
        SetValue(pSNMP, 13, iModeRate, 0, 0);
        e = WriteValue(pSNMP, 13, 0, 0, 0);
        if (e != 0)
        {
            return e;
        }
        BeginBulkRead(pSNMP);
        for (uint x = 0; x < GetTxCount(pSNMP); x++)
        {
            for (uint y = 0; y < GetTxChannelsPerBundle(pSNMP, x); y++)
            {
                AddBulkValue(pSNMP, 1, 1, x, y);
            }
        }
        e = EndBulkRead(pSNMP);
        for (uint x = 0; e == 0 && x < GetTxCount(pSNMP); x++)
        {
            for (uint y = 0; y < GetTxChannelsPerBundle(pSNMP, x); y++)
            {
                GetValue(pSNMP, 1, 0, x, y, &value);
                SetValue(pSNMP, 1, SubFormatValue(c, iModeRate, (int)value), x, y);
            }
        }
        return e != 0 ? e : UpdateAllChannels(c, pSNMP);
    }

    /// <summary>
    /// The choice of the advanced screen's mode-rate list for a rate, or -1.
    /// </summary>
    internal static int ModeRateChoice(long iModeRate, int iSize)
    {
        int e = System.Array.IndexOf(ModeRates, (int)iModeRate);
        return e < iSize ? e : -1;
    }

    /// <summary>
    /// What the advanced screen may change on a hardware type (value 19), which is also the
    /// interface type: type 0 has a fixed mode rate, type 1 the four even ones, types from 2 on
    /// every mode rate, a processor mode and tags.
    /// </summary>
    internal static void HardwareLimits(int iHardwareType, out int iIFType, out int iModeRateSize, out int iModeRateWriteable, out int iProcModeWriteable, out int iTagEnableWriteable)
    {
        iIFType = iHardwareType;
        iModeRateWriteable = iHardwareType != 0 ? 1 : 0;
        iModeRateSize = iHardwareType >= 2 ? 8 : 4;
        iProcModeWriteable = iHardwareType >= 2 ? 1 : 0;
        iTagEnableWriteable = iProcModeWriteable;
    }

    /// <summary>
    /// The lowest and highest number a screen takes for a value id: bundles 0 to 65535, sub maps
    /// 0 (none) to 512; an id without a rule takes any INTEGER.
    /// </summary>
    internal static void ScreenRange(uint id, out long min, out long max)
    {
        min = 0;
        switch (id)
        {
            case 0: case 8: max = 512; break;
            case 2: case 10: case 34: max = 65535; break;
            case 3: max = 8; break;
            case 4: case 40: case 42: max = 2; break;
            case 5: max = 4; break;
            case 15: case 41: max = 1; break;
            case 20: max = 255; break;
            case 32: max = 3; break;
            case 33: min = 300; max = 115200; break;
            default: min = int.MinValue; max = int.MaxValue; break;
        }
    }

    internal static bool IsScreenText(uint id)
    {
        return id == 35 || id == 36 || id == 44 || id == 45 || id == 48 || id == 50;
    }

    /// <summary>
    /// Checks a value typed on a screen: a MAC of six octets, a dotted net mask, a text of at most
    /// 255 characters, or a decimal number in ScreenRange, which goes to value. Returns 0 or 1.
    /// </summary>
    internal static unsafe int CheckScreenValue(uint id, string text, out long value)
    {
        long min, max;
        value = 0;
        if (id == 35 || id == 36)
        {
            byte* octets = stackalloc byte[6];
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text + "\0");
            fixed (byte* p = bytes)
            {
                return ParseMac(null, (sbyte*)p, octets) == 0 ? 0 : 1;
            }
        }
        if (id == 48)
        {
            System.Net.IPAddress address;
            return text.Split('.').Length == 4 && System.Net.IPAddress.TryParse(text, out address) ? 0 : 1;
        }
        if (IsScreenText(id))
        {
            return text.Length <= 255 ? 0 : 1;
        }
        ScreenRange(id, out min, out max);
        if (!long.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value) || value < min || value > max)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// A value's text as the table gives it, or null when it cannot be read.
    /// </summary>
    internal static unsafe string GetValueText(CCobraSNMP* c, uint id, uint ix, uint iy)
    {
        sbyte* text = stackalloc sbyte[256];
        if (GetText(c, id, 0, ix, iy, text, 256) != 0)
        {
            return null;
        }
        return new string(text);
    }

    internal static unsafe int SetValueText(CCobraSNMP* c, uint id, string text, uint ix, uint iy)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text + "\0");
        fixed (byte* p = bytes)
        {
            return SetText(c, id, (sbyte*)p, ix, iy);
        }
    }

    /// <summary>
    /// Opens the device at ip with the config's communities, timeout, retries and delay.
    /// </summary>
    internal static unsafe CCobraSNMP* OpenCobraSnmp(string ipText, CalriLix.ConfigDll.CobraConfig config)
    {
        CCobraSNMP* s = (CCobraSNMP*)@new((ulong)sizeof(CCobraSNMP));
        fixed (byte* ip = System.Text.Encoding.ASCII.GetBytes(ipText + "\0"))
        fixed (byte* read = System.Text.Encoding.ASCII.GetBytes(config.ReadCommunity + "\0"))
        fixed (byte* write = System.Text.Encoding.ASCII.GetBytes(config.WriteCommunity + "\0"))
        {
            ConstructCobraSnmp(s, (sbyte*)ip);
            SetTimeout(s, config.Timeout);
            SetRetries(s, config.Retries);
            SetReadCommunity(s, (sbyte*)read);
            SetWriteCommunity(s, (sbyte*)write);
            SetDelay(s, config.Delay);
        }
        return s;
    }

    /// <summary>
    /// The row of the index-th variable of a group (group, name, template, syntax, access), or
    /// null.
    /// </summary>
    internal static string[] SnmpVariable(int group, int index)
    {
        if (group < 0 || group >= SnmpGroups.Length)
        {
            return null;
        }
        foreach (string row in SnmpVariables)
        {
            string[] e = row.Split(' ');
            if (e[0] == SnmpGroups[group] && index-- == 0)
            {
                e[2] = e[2].Replace("P.", MonitorOid + ".");
                return e;
            }
        }
        return null;
    }

    /// <summary>
    /// The generic SNMP dialog's get: the value at an OID read with a syntax, as text. An OCTET
    /// STRING that is not all printable shows its octets in hex, as a MAC is typed.
    /// </summary>
    internal static unsafe int SnmpGetText(SnmpHandle* c, string oid, int syntax, out string text)
    {
        byte* value = stackalloc byte[258];
        int e;
        int l = 257;
        text = null;
        // The answer ends in a NUL with no other byte set after it, so the last 0 marks its end.
        for (int i = 0; i < 258; i++)
        {
            value[i] = 0xFF;
        }
        fixed (byte* p = System.Text.Encoding.ASCII.GetBytes(oid + "\0"))
        {
            e = GetValue(c, (sbyte*)p, syntax, (sbyte*)value, 257);
        }
        if (e != 0)
        {
            return e;
        }
        while (value[l] != 0)
        {
            l--;
        }
        byte[] h = new byte[l];
        System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)value, h, 0, l);
        if (syntax == 4 && !System.Array.TrueForAll(h, b => b >= 32 && b < 127))
        {
            text = System.BitConverter.ToString(h).Replace('-', ':');
        }
        else
        {
            text = System.Text.Encoding.ASCII.GetString(h);
        }
        return 0;
    }

    /// <summary>
    /// The generic SNMP dialog's put: text written to an OID with a syntax. Numbers are decimal,
    /// an IpAddress dotted, an OCTET STRING its text, or the six octets of a MAC typed as one.
    /// Returns -1 for a number that does not fit.
    /// </summary>
    internal static unsafe int SnmpSetText(SnmpHandle* c, string oid, int syntax, string text)
    {
        byte* octets = stackalloc byte[6];
        uint value;
        int number;
        int e;
        fixed (byte* p = System.Text.Encoding.ASCII.GetBytes(oid + "\0"))
        fixed (byte* t = System.Text.Encoding.ASCII.GetBytes(text + "\0"))
        {
            if (syntax == 4 && text.Split(':').Length == 6 && ParseMac(null, (sbyte*)t, octets) == 0)
            {
                e = AddValue(c, (sbyte*)p, syntax, (sbyte*)octets, 6);
                return e != 0 ? e : SendHandleSet(c);
            }
            if (syntax == 4 || syntax == 64)
            {
                return SetValue(c, (sbyte*)p, syntax, (sbyte*)t);
            }
            if (syntax == 2)
            {
                if (!int.TryParse(text, out number))
                {
                    return -1;
                }
                value = (uint)number;
            }
            else if (!uint.TryParse(text, out value))
            {
                return -1;
            }
            return SetValue(c, (sbyte*)p, syntax, (sbyte*)&value);
        }
    }
}
