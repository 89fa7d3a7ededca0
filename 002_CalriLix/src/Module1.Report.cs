/// <summary>
/// The report writer on a CG_Report.
/// </summary>
internal partial class Module1
{
    // The six steps of a report: their titles, and the value ids each writes. The transmitter and
    // receiver steps write their ids for every transmitter or receiver, the channel map steps for
    // every channel of each.
    internal static readonly string[] ReportSteps = { "System settings", "Advanced settings", "Transmitters", "Transmitter channel maps", "Receivers", "Receiver channel maps" };
    internal static readonly uint[][] ReportIds =
    {
        new uint[] { 17, 45, 44, 50, 19, 13, 14, 16, 15, 48 },
        new uint[] { 18, 20, 40, 41, 42, 43, 32, 33, 34, 35, 36 },
        new uint[] { 2, 3, 4, 5, 6, 7 },
        new uint[] { 0, 1 },
        new uint[] { 10, 11, 12 },
        new uint[] { 8, 9 },
    };
    internal static readonly System.Collections.Generic.Dictionary<uint, string> ReportNames = new System.Collections.Generic.Dictionary<uint, string>
    {
        { 0, "TxSubMap" }, { 1, "TxSubFormat" }, { 2, "TxBundle" }, { 3, "TxSubCount" }, { 4, "TxUnicastMode" },
        { 5, "TxMaxUnicast" }, { 6, "TxChannels" }, { 7, "TxStatus" }, { 8, "RxSubMap" }, { 9, "RxSubFormat" },
        { 10, "RxBundle" }, { 11, "RxChannels" }, { 12, "RxStatus" }, { 13, "ModeRate" }, { 14, "TxCount" },
        { 15, "Persistence" }, { 16, "RxCount" }, { 17, "MacAddress" }, { 18, "ConductorStatus" }, { 19, "HardwareType" },
        { 20, "ConductorPriority" }, { 32, "SerialFormat" }, { 33, "SerialBaud" }, { 34, "SerialPPeriod" }, { 35, "SerialRxMAC" },
        { 36, "SerialTxMAC" }, { 40, "ProcMode" }, { 41, "TagEnable" }, { 42, "HmiMode" }, { 43, "FreeCycles" },
        { 44, "Location" }, { 45, "Name" }, { 48, "NetMask" }, { 50, "Contact" },
    };

    internal static unsafe CG_Report* ConstructReport(CG_Report* c, CCobraSNMP* pSNMP)
    {
        c->snmp = pSNMP;
        c->stop = 0;
        return c;
    }

    /// <summary>
    /// Stops a running report after its current step.
    /// </summary>
    internal static unsafe void StopReport(CG_Report* c)
    {
        c->stop = 1;
    }

    /// <summary>
    /// The report file of the device with this MAC address.
    /// </summary>
    internal static string ReportFileName(string mac)
    {
        return "CalriLix_" + mac.Replace(':', '-') + ".txt";
    }

    /// <summary>
    /// Reads the values of one row (ix, iy) of a step from the device in one request and writes
    /// them, one a line. Returns 0, or the error of the request.
    /// </summary>
    internal static unsafe int WriteReportRow(CG_Report* c, System.IO.TextWriter w, uint[] ids, uint ix, uint iy, string indent)
    {
        int e;
        sbyte* text = stackalloc sbyte[256];
        BeginBulkRead(c->snmp);
        foreach (uint id in ids)
        {
            AddBulkValue(c->snmp, id, 1, ix, iy);
        }
        e = EndBulkRead(c->snmp);
        if (e != 0)
        {
            return e;
        }
        foreach (uint id in ids)
        {
            GetText(c->snmp, id, 0, ix, iy, text, 256);
            w.WriteLine(indent + ReportNames[id] + " = " + new string(text));
        }
        return 0;
    }

    /// <summary>
    /// Writes step iStep of the report. Returns 0, or the first error of its requests.
    /// </summary>
    internal static unsafe int WriteReportStep(CG_Report* c, System.IO.TextWriter w, int iStep)
    {
        int e = 0;
        uint ix;
        uint iy;
        w.WriteLine();
        w.WriteLine("[" + ReportSteps[iStep] + "]");
        if (iStep < 2)
        {
            return WriteReportRow(c, w, ReportIds[iStep], 0u, 0u, "");
        }
        uint count = iStep < 4 ? GetTxCount(c->snmp) : GetRxCount(c->snmp);
        string unit = iStep < 4 ? "Transmitter " : "Receiver ";
        for (ix = 0u; ix < count && e == 0; ix++)
        {
            w.WriteLine(unit + (ix + 1u));
            if (iStep == 2 || iStep == 4)
            {
                e = WriteReportRow(c, w, ReportIds[iStep], ix, 0u, "  ");
                continue;
            }
            uint channels = iStep == 3 ? GetTxChannelsPerBundle(c->snmp, ix) : GetRxChannelsPerBundle(c->snmp, ix);
            for (iy = 0u; iy < channels && e == 0; iy++)
            {
                w.WriteLine("  Channel " + (iy + 1u));
                e = WriteReportRow(c, w, ReportIds[iStep], ix, iy, "    ");
            }
        }
        return e;
    }

    /// <summary>
    /// Writes the report of the device at ip into the file at path, in six steps, calling status
    /// after each. A stop (StopReport) ends it after the current step. Returns 0 when all is written, -1
    /// when stopped, or the error that ended it (a file that cannot be written is 5).
    /// </summary>
    internal static unsafe int WriteReport(CG_Report* c, string ip, string path, System.Action<string> status)
    {
        int e = 0;
        int i;
        try
        {
            using (System.IO.StreamWriter w = new System.IO.StreamWriter(path))
            {
                w.WriteLine("CalriLix device report");
                w.WriteLine("Address: " + ip);
                w.WriteLine("Written: " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                for (i = 0; i < ReportSteps.Length; i++)
                {
                    if (c->stop != 0)
                    {
                        status(ip + ": report stopped");
                        return -1;
                    }
                    e = WriteReportStep(c, w, i);
                    if (e != 0)
                    {
                        status(ip + ": " + ReportSteps[i] + " not read (error " + e + ")");
                        return e;
                    }
                    status(ip + ": " + ReportSteps[i] + " written");
                }
            }
        }
        catch (System.Exception ex) when (ex is System.IO.IOException || ex is System.UnauthorizedAccessException || ex is System.ArgumentException || ex is System.NotSupportedException)
        {
            status(ip + ": cannot write " + path + ": " + ex.Message);
            return 5;
        }
        return 0;
    }

    /// <summary>
    /// Writes the report of every device in ips into dir, each in the file named by its MAC
    /// address: opens the device on c, writes it and frees it. A device that does not answer is
    /// told in status and the next one goes on; a stop ends the run. Returns the reports written.
    /// </summary>
    internal static unsafe int WriteReports(CG_Report* c, CalriLix.ConfigDll.CobraConfig config, System.Collections.Generic.IList<string> ips, string dir, System.Action<string> status)
    {
        int h = 0;
        sbyte* mac = stackalloc sbyte[64];
        foreach (string ip in ips)
        {
            if (c->stop != 0)
            {
                break;
            }
            c->snmp = OpenCobraSnmp(ip, config);
            if (GetText(c->snmp, 17u, 0, 0u, 0u, mac, 64) != 0)
            {
                status(ip + ": no answer, no report written");
            }
            else if (WriteReport(c, ip, System.IO.Path.Combine(dir, ReportFileName(new string(mac))), status) == 0)
            {
                h++;
            }
            DeleteSnmpObject(c->snmp, 1u);
            c->snmp = null;
        }
        return h;
    }
}
