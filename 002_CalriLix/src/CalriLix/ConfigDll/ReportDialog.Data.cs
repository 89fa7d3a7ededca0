using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace CalriLix.ConfigDll
{
    internal partial class ReportDialog
    {
        // Fill in the report file name, from the device's MAC address, and the folder
        private void InitDialog()
        {
            file.Text = Module1.ReportFileName(mac);
            directory.Text = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(new char[] { '\\' });
        }

        // Write this device's report to the chosen file and folder, posting each step
        protected unsafe void OnWriteButtonClick(object sender, RoutedEventArgs e)
        {
            CG_Report* report = Module1.ConstructReport((CG_Report*)Module1.@new((ulong)sizeof(CG_Report)), snmp);
            progress.Value = 0;
            Mouse.OverrideCursor = Cursors.Wait;
            Module1.WriteReport(report, ip, Path.Combine(directory.Text, file.Text), PostStatus);
            Mouse.OverrideCursor = null;
            Module1.delete(report);
        }
    }
}
