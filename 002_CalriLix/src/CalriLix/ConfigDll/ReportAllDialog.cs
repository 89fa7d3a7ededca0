using System;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Threading;
using System.Windows.Threading;

namespace CalriLix.ConfigDll
{
    partial class ReportAllDialog
    {
        private Window window;              // Window itself;

        private CheckBox reportAll;         // All information (or selected devices only)
        private TextBox directory;          // Path to the output file
        private ProgressBar progress;       // Progress bar to show writing progress
        private Label status;               // The label to show current writing status
        private Button browse;              // The button to open the file browser
        private Button write;               // The button to write to the file
        private Button exit;                // The button to exit/cancel the dialog

        private CobraConfig config;         // The configuration: communities and devices
        private unsafe CG_Report* report;   // The CG_Report structure
        private bool active;                // True when write button has been hit, waiting for complete
        private bool isReportAll;           // Report all devices or only those selected?
        private string dir;                 // Directory to write file
        private string statusMsg;           // Message holding the current write status
        private double progressValue;       // Steps done, shown by the progress bar
        private bool isDone;                // Dialog is done, write thread should exit
        private AutoResetEvent updateStatusEvent;      // Event used to update the progress bar and label
        protected delegate void PostStatusDelegate(string status);  // Delegate function to post updates

        // Create a new report all dialog
        public unsafe ReportAllDialog(CobraConfig config)
        {
            this.config = config;
            active = false;
            report = null;
            InitComponent();

            isReportAll = false;
            // Replaced by the Directory text box contents when Write is pressed.
            dir = @"c:\";
            updateStatusEvent = new AutoResetEvent(false);
            statusMsg = "";
            progressValue = 0;
            isDone = false;
        }
       
        // Process message to show, but wait until dialog is done to return to caller
        public void ShowDialog(Window owner)
        {
            window.Owner = owner;
            window.ShowDialog();
        }

        // Initialize the Window and get control handles
        protected virtual void InitComponent()
        {
            FileStream stream = File.OpenRead(CobraConfig.Path + "ReportAll.xaml");
            window = (Window)XamlReader.Load(stream);
            stream.Close();
            reportAll = (CheckBox)window.FindName("ReportAll");
            directory = (TextBox)window.FindName("Directory");
            progress = (ProgressBar)window.FindName("Progress");
            status = (Label)window.FindName("Status");
            browse = (Button)window.FindName("Browse");
            write = (Button)window.FindName("Write");
            exit = (Button)window.FindName("Exit");
            
            // Event triggered when "Browse" button is pressed
            browse.Click += new RoutedEventHandler(OnBrowseButtonClick);
            
            // Event triggered when "Save" button is pressed.
            write.Click += new RoutedEventHandler(OnWriteButtonClick);

            // Event triggered when "Exit" button is pressed.
            exit.Click += new RoutedEventHandler(OnExitButtonClick);

            // Set the progress bar min and max
            progress.Maximum = Module1.ReportSteps.Length;
            progress.Minimum = 0;
            progress.Value = 0;

            reportAll.IsChecked = false;
            // Defaults to the program folder without its trailing backslash, e.g. "C:\App\"
            // becomes "C:\App".
            directory.Text = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(new char[] { '\\' });
        }

        // This function is called when the Browse button is pressed. 
        // It shows a file browser to select the directory where the reports will be saved
        protected void OnBrowseButtonClick(Object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.RestoreDirectory = true;
            dlg.InitialDirectory = directory.Text;
            dlg.Title = "Please choose a folder";
            dlg.CheckFileExists = false;
            // The file dialog serves as a folder picker. With CheckFileExists off and a filter
            // matching no usual files, the user accepts the placeholder name and only its folder
            // is kept.
            dlg.FileName = "[Get Folder¡\u00AD]";
            dlg.Filter = "Folders|no.files";

            if (true == dlg.ShowDialog())
            {
                string folderName = Path.GetDirectoryName(dlg.FileName);
                // GetDirectoryName gives null for a root path, and the box is left unchanged then.
                if (folderName != null && folderName.Length > 0)
                {
                    directory.Text = folderName;
                }
            }
        }

        // This function is called when the Write button is pressed. Writes out all configurstions
        // of audio cards found.
        protected void OnWriteButtonClick(Object sender, RoutedEventArgs e)
        {
            int numDevices;
            Thread threadReportAll;

            // IsChecked is bool?, so an indeterminate state counts as unchecked.
            isReportAll = reportAll.IsChecked == true;

            Mouse.OverrideCursor = null;

            isDone = false;

            if (isReportAll) numDevices = config.deviceIPs.Count;
            else numDevices = config.selectedDeviceIPs.Count;
            // One unit per step per device, e.g. 3 devices and 5 steps give a maximum of 15.
            // PostStatus adds 1 per step.
            progress.Maximum = numDevices * Module1.ReportSteps.Length;
            progress.Minimum = 0;
            progress.Value = 0;
            progressValue = 0;

            dir = directory.Text;

            // The report is written on a worker thread while this handler keeps the UI thread busy
            // updating progress.
            threadReportAll = new Thread(new ThreadStart(WriteAllReport));
            threadReportAll.Start();
            write.IsEnabled = false;

            // The write thread signals an event for each step; the label and the bar are set here
            // and the window's queue is run, so they repaint and Exit can stop the write.
            while (!isDone)
            {
                // WaitOne has no timeout, so the loop advances only when PostStatus signals.
                // isDone is rechecked after each signal.
                if (updateStatusEvent.WaitOne())
                {
                    status.Content = statusMsg;
                    progress.Value = progressValue;
                    updateStatusEvent.Reset();
                    // An empty Background-priority invoke lets queued rendering and input run
                    // first. The bar and label repaint, and an Exit click can be handled, during
                    // the write.
                    window.Dispatcher.Invoke(new Action(delegate { }), DispatcherPriority.Background);
                }
            }

            // Joined before the final update so the last status and count are the ones shown.
            threadReportAll.Join();
            status.Content = statusMsg;
            progress.Value = progressValue;
            write.IsEnabled = true;

            active = false;
            Mouse.OverrideCursor = null;
        }

        // This function is called when the Exit button is pressed.
        protected unsafe void OnExitButtonClick(Object sender, RoutedEventArgs e)
        {
            // Wait until files are written
            if (report != null && active)
            {
                // While a report is active, Exit asks it to stop instead of closing. A later Exit
                // closes the window.
                Module1.StopReport(report);
            }
            else
            {
                // This will re-enable all other windows and return to the parent window
                window.Close();
            }
        }

        // post status to the label and progress bar
        protected void PostStatus(string status)
        {
            // Runs on the worker thread, so it only stores values and signals. The UI thread
            // copies them into the controls, since WPF controls may only be touched from their own
            // thread.
            this.statusMsg = status;
            this.progressValue++;
            this.updateStatusEvent.Set();
            
        }
    }
}
