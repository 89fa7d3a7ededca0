/*
 * Runs firmware updates on a list of device IP addresses through the PACNFirm Updater. Init first
 * opens the updater on the application's database location and applies TFTP settings from
 * configuration, showing a wait cursor meanwhile. Update handles the IPs in order, each in up to
 * two modal status dialogs. An upload job's result describes the unit, the user picks a version
 * and parts unless an earlier choice can be reused, and a download job installs them. The loop
 * stops at the first failure or cancellation, and one message box reports the outcome.
 */
using System;
using CalriLix.PACNFirm;

namespace CalriLix.Cobramon
{
    internal class UpdaterManager
    {
        public UpdaterManager()
        {
            Upload = new Updater();
            isInit = false;
            dbLocation = "";
        }
        public void Init()
        {
            string dblocation = null;
            // The finally block restores the cursor even if init throws; isInit is set only after
            // every setting is applied.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                dblocation = CobramonApp.GetApp().DatabaseLocation;
                Upload.init(dblocation);
                dbLocation = dblocation;
                // Defaults when a key is absent or not an integer: debug off, hold off 100, 2
                // retries, timeout 3000, write timeout 10000.
                Upload.debug = 
                    (CalriLixConfiguration.GetValue("TFTP", "Debug", 0) != 0);
                Upload.holdoff = CalriLixConfiguration.GetValue(
                    "TFTP", "Hold off", 100);
                Upload.retries = CalriLixConfiguration.GetValue(
                    "TFTP", "Retry Count", 2);
                Upload.timeout = CalriLixConfiguration.GetValue(
                    "TFTP", "Timeout", 3000);
                Upload.write_timeout = CalriLixConfiguration.GetValue(
                    "TFTP", "Write Timeout", 10000);
                isInit = true;
            }
            finally
            {
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }
        public void Update(string[] deviceIps)
        {
            Job job = null;
            int status = 0;
            bool applyToAll;
            Unit unit = null;
            CalriLix.PACNFirm.Version version = null;
            UpdateFirmwareDialog uf = null;
            string message = null;
            int updateBoot;
            int updateCode;
            int updateConfig;
            StatusDialog dlg = null;
            job = null;
            string caption = null;
            StatusDialog dlg2 = null;
            unit = null;
            uf = null;
            dlg2 = null;
            message = null;
            status = 0;
            applyToAll = false;
            updateBoot = 0;
            updateCode = 0;
            version = null;
            job = null;
            updateConfig = 0;

            for (int i = 0; i < deviceIps.Length; ++i)
            {
                job = Upload.upload(deviceIps[i]);
                caption = "" + deviceIps[i] + " - Upload Firmware";
                dlg = new StatusDialog(caption, job);
                dlg.ShowDialog(CobramonApp.GetApp().MainWindow);
                status = job.done;
                // A done value above 1 is treated as failure and stops the loop; 1 counts as
                // success.
                if (status > 1)
                {
                    break;
                }
                unit = job.result();
                // A job without a unit result counts as failure (2), so the message box later
                // shows that job's status text.
                if (unit == null)
                {
                    status = 2;
                    break;
                }
                // version mismath
                if (!applyToAll || !unit.ver.valid || unit.custom.Length != 0
                    || version == null
                    || !unit.ver.is_compatible(version))
                {
                    uf = new UpdateFirmwareDialog(deviceIps[i], unit);
                    uf.ShowDialog(CobramonApp.GetApp().MainWindow);
                    if (!uf.IsOK)
                    {
                        // Cancelling ends the loop with status 3, which shows no message.
                        status = 3;
                        break;
                    }
                    version = uf.SelectVersion;
                    applyToAll = uf.ApplyAll;
                    updateBoot = uf.UpdateBoot;
                    updateCode = uf.UpdateCode;
                    updateConfig = uf.UpdateConfig;
                }
                job = unit.download3(version, updateBoot, updateCode,
                    updateConfig);
                caption = "" + deviceIps[i] + " - Update Firmware";
                dlg2 = new StatusDialog(caption, job);
                dlg2.ShowDialog(CobramonApp.GetApp().MainWindow);
                status = job.done;
                if (status > 1)
                {
                    break;
                }
            }

            // Reached only when the last job finished with done equal to 1. The count is the
            // length of deviceIps, and an empty list leaves status 0 and shows nothing.
            if (status == 1)
            {
                message = string.Format("{0} device(s) successfully updated. \r\nDevice(s) must be power-cycled\r\n to complete update process." , deviceIps.Length);
                System.Windows.MessageBox.Show(message,
                    "Update Firmware", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Asterisk);
            }
            else if (status == 2)
            {
                // Shows the status text of the last job run, which is the failing one.
                System.Windows.MessageBox.Show(job.status,
                    "Update Firmware", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
            }
        }
        public Updater Upload { get; set; }
        private bool isInit;
        private string dbLocation;
    }
}
