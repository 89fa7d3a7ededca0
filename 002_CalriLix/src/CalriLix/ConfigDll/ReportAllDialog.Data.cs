/*
 * Writes the reports for all devices, or only the selected ones, on a worker thread, then posts a
 * summary and sets updateStatusEvent.
 */
using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
    internal partial class ReportAllDialog
    {
        // Write thread: the report of every device (or the selected ones) into the chosen folder
        private unsafe void WriteAllReport()
        {
            // count comes from the same list given to WriteReports, so the summary reads, for
            // example, as 3 of 5 reports written.
            int count = isReportAll ? config.deviceIPs.Count : config.selectedDeviceIPs.Count;
            report = Module1.ConstructReport((CG_Report*)Module1.@new((ulong)sizeof(CG_Report)), null);
            active = true;
            int written = Module1.WriteReports(report, config, isReportAll ? config.deviceIPs : config.selectedDeviceIPs, dir, PostStatus);
            active = false;
            CG_Report* done = report;
            // report is cleared before it is freed, so the field never holds a freed pointer.
            report = null;
            Module1.delete(done);

            statusMsg = written + " of " + count + " reports written to " + dir;
            isDone = true;
            updateStatusEvent.Set();
        }
    }
}
