using System;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CalriLix.ConfigDll
{
    partial class ReportDialog
    {
        private Window window;              // Window itself;

        private TextBox file;               // File name text box
        private TextBox directory;          // Directory path
        private ProgressBar progress;       // Progress bar
        private Label status;               // Status label
        private Button browse;              // Show file browser
        private Button write;               // Write out the files
        private Button exit;                // Exit dialog without progress

        private unsafe CCobraSNMP* snmp;
        private string mac;
        private string ip;
        protected delegate void PostStatusDelegate(string status);      // Delegate to update the status bar

        // Constructor
        public unsafe ReportDialog(CCobraSNMP* snmp, string mac, string ip)
        {
            // Kept for the report written by this dialog.
            this.snmp = snmp;
            this.mac = mac;
            this.ip = ip;
            InitComponent();
        }

        // Process messageto show, but wait until dialog id done to return to caller
        public void ShowDialog(Window owner)
        {
            // Runs on each showing, before the window becomes visible.
            InitDialog();
            window.Owner = owner;
            window.ShowDialog();
        }

        // Initialize the Window and get control handles
        protected virtual void InitComponent()
        {
            FileStream stream = File.OpenRead(CobraConfig.Path + "Report.xaml");
            window = (Window)XamlReader.Load(stream);
            stream.Close();
            file = (TextBox)window.FindName("File");
            directory = (TextBox)window.FindName("Directory");
            // The name must match the x:Name in Report.xaml exactly, or progress stays null and
            // the lines below fail.
            progress = (ProgressBar)window.FindName("Proggress");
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
        }

        // Shows a file browser to pick the folder to store the information
        protected void OnBrowseButtonClick(Object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.RestoreDirectory = true;
            dlg.InitialDirectory = directory.Text;
            dlg.Title = "Please choose a folder";
            dlg.CheckFileExists = false;
            // The same folder-picker arrangement as ReportAllDialog: only the folder part of the
            // chosen path is kept.
            dlg.FileName = "[Get Folder¡\u00AD]";
            dlg.Filter = "Folders|no.files";

            if (true == dlg.ShowDialog())
            {
                string folderName = Path.GetDirectoryName(dlg.FileName);
                if (folderName != null && folderName.Length > 0)
                {
                    directory.Text = folderName;
                }
            }
        }

        // This function is called when the Exit button is pressed.
        protected void OnExitButtonClick(Object sender, RoutedEventArgs e)
        {
            // This will re-enable all other windows and return to the parent window
            window.Close();
        }

        // post status to the label and progress bar
        protected void PostStatus(string status)
        {
            // Sets the controls directly, so it must be called on the window's thread.
            this.status.Content = status;
            this.progress.Value = this.progress.Value + 1;
        }

    }
}
