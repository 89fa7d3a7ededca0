/*
 * Edits one transmitter's bundle number, per-channel sub map and sub format selections through the
 * CCobraSNMP state, using a window loaded from TransmitterSettings.xaml. ShowDialog runs
 * InitDialog, which reads the channel count and fills the screen through mpri_UpdateScreen, and
 * does not show the window if that read is abandoned. Apply and OK call mpri_Validate and then
 * mpri_FlushData, which writes with a retry prompt; OK closes the window and sets IsOK only when
 * both succeed. The All Same check box ties the other channels' sub formats to channel 1, and
 * Clear All sets each used sub map entry to 0.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CalriLix.ConfigDll
{
    partial class TransmitterSettingDialog
    {
        uint mpri_uiModeRate;        // Mode rate setting
        uint mpri_uiChPerBundle;     // Number of channels per bundle used by downloaded Cobra firmware
        int mpri_SubFormatSize;     // Number of sub-format choices offered

        private Window window;              // Window itself;

        private TextBox bundle;             // Bundle number
        TextBox[] txSubMap;                 // Transmitter subscription map
        ComboBox[] txSubFormat;             // Transmitter subscription format
        System.Windows.Shapes.Rectangle[] txStatus;         // Status of the transmitter

        private Button clearAll;            // Clear SubMap 
        private CheckBox allSame;           // Toggle all channels to have specified format and live state
        private ComboBox subCount;          // # of channels to subscribe to?
        private ComboBox uniCastMode;       // Status of unicast mode multicast address
        private ComboBox maxUniCast;        // Maximum unicast delivery

        private Button refresh;             // Refresh
        private Button apply;               // Apply changes
        private Button ok;                  // Apply changes and close
        private Button cancel;              // Cancel changes and close

        private unsafe CCobraSNMP *snmp;    // Data storage for SNMP library
        private int txIndex;                // The current transmitter index
        private bool isOK;                  // True when the OK button is pressed

        // Constructor
        public unsafe TransmitterSettingDialog(CCobraSNMP *snmp, int index, bool enable23ms)
        {
            this.snmp = snmp;
            txIndex = index;
            isOK = false;
            // The sub format count is 21 when enable23ms is set and 18 otherwise.
            mpri_SubFormatSize = enable23ms ? 21 : 18;
            InitComponent();
        }

        // Process messageto show, but wait until dialog id done to return to caller
        public void ShowDialog(Window owner)
        {
            // If the first read is abandoned, the window is closed and ShowDialog returns without
            // showing it.
            if (!InitDialog())
                return;
            window.Owner = owner;
            window.ShowDialog();
        }

        /// <summary>
        /// True only after OK's validation and write both returned 0.
        /// </summary>
        public bool IsOK { get { return isOK; } }

        // Initialize the Window and get control handles
        protected virtual void InitComponent()
        {
            FileStream stream = File.OpenRead(CobraConfig.Path + "TransmitterSettings.xaml");
            window = (Window)XamlReader.Load(stream);
            stream.Close();

            bundle = (TextBox)window.FindName("Bundle");
            bundle.MaxLength = 8;
            txSubMap = new TextBox[8];
            txSubFormat = new ComboBox[8];
            txStatus = new System.Windows.Shapes.Rectangle[8];
            // The XAML must name eight of each control, such as TxSubMap1 to TxSubMap8. Status
            // rectangles start hidden, and sub map entries accept at most four characters.
            for (int i = 0; i < 8; i++)
            {
                txSubMap[i] = (TextBox)window.FindName("TxSubMap" + (i + 1));
                txSubFormat[i] = (ComboBox)window.FindName("TxSubFormat" + (i + 1));
                txStatus[i] = (System.Windows.Shapes.Rectangle)window.FindName("TxStatus" + (i + 1));

                txSubMap[i].MaxLength = 4;
                txStatus[i].Visibility = System.Windows.Visibility.Hidden;
            }

            clearAll = (Button)window.FindName("ClearAll");
            allSame = (CheckBox)window.FindName("AllSame");
            subCount = (ComboBox)window.FindName("SubCount");
            uniCastMode = (ComboBox)window.FindName("UniCastMode");
            maxUniCast = (ComboBox)window.FindName("MaxUniCast");

            refresh = (Button)window.FindName("Refresh");
            apply = (Button)window.FindName("Apply");
            ok = (Button)window.FindName("OK");
            cancel = (Button)window.FindName("Cancel");

            refresh.Click += new RoutedEventHandler(OnRefreshButtonClick);
            apply.Click += new RoutedEventHandler(OnApplyButtonClick);
            ok.Click += new RoutedEventHandler(OnOKButtonClick);
            cancel.Click += new RoutedEventHandler(OnCancelButtonClick);

            clearAll.Click += new RoutedEventHandler(OnClearAllButtonClick);
            allSame.Click += new RoutedEventHandler(OnAllSameButtonClick);
            // Only channel 1's selection is watched, since it is the source the other channels
            // copy while All Same is checked.
            txSubFormat[0].SelectionChanged += new SelectionChangedEventHandler(OnFirstSubFormatChanged);
        }

        // Reset to state stored in device
        protected void OnRefreshButtonClick(Object sender, RoutedEventArgs e)
        {
            // mpri_UpdateScreen returns nonzero only after a read failure the user chose not to
            // retry, and the dialog then closes.
            if (mpri_UpdateScreen() != 0)
            {
                window.Close();
            }
        }

        // Store current state in device
        protected void OnApplyButtonClick(Object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            if (mpri_Validate() == 0)
            {
                // Runs only when mpri_Validate returns 0; its own error result is not checked
                // here, because it has already prompted for retries.
                mpri_FlushData();
            }
            Mouse.OverrideCursor = null;
        }

        // Store current state and exit
        protected void OnOKButtonClick(Object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The && skips the write when validation fails. The window stays open unless the write
            // also returns 0, so the user can correct entries or retry.
            if (mpri_Validate() == 0 && mpri_FlushData() == 0)
            {
                isOK = true;
                window.Close();
            }
            Mouse.OverrideCursor = null;
        }

        // Exit to parent window
        protected void OnCancelButtonClick(Object sender, RoutedEventArgs e)
        {
            window.Close();
        }

        // Clear all SubMap entries
        protected void OnClearAllButtonClick(Object sender, RoutedEventArgs e)
        {
            ClearSubMaps();
        }

        // Make all channels responsive to the changes in Channel 1
        protected void OnAllSameButtonClick(Object sender, RoutedEventArgs e)
        {
            ApplyAllSame();
        }

        // Follow the changes in channel 1
        protected void OnFirstSubFormatChanged(Object sender, SelectionChangedEventArgs e)
        {
            int i;
            // While All Same is checked, channel 1's selection is copied to boxes 2 to 8 whatever
            // the bundle size. Choosing index 3 on channel 1 sets all seven others to 3.
            int index = txSubFormat[0].SelectedIndex;   // Select the index of the first pair
            if (allSame.IsChecked == true)
                for (i = 1; i < 8; i++)
                    txSubFormat[i].SelectedIndex = index;   // Select the same index for all pairs
        }

        private unsafe bool InitDialog()
        {
            this.window.Title = String.Format("Transmitter {0} Configuration", txIndex + 1);

            // The channel count must be read before the first screen update, because the loops
            // over channels index the eight-element control arrays with it, so it must not exceed
            // 8.
            mpri_uiChPerBundle = Module1.GetTxChannelsPerBundle(snmp, (uint)this.txIndex);

            if (this.mpri_UpdateScreen() != 0)
            {
                window.Close();
                return false;
            }
            return true;
        }

        private unsafe void mpri_VoidTx()
        {
            uint i;

            // Code 13 is passed with transmitter and channel 0, so it is not tied to this
            // transmitter. Codes 3, 4 and 5 are passed for this transmitter, and codes 1 and 0 for
            // each channel in the bundle.
            Module1.InvalidateValue(snmp, 13, 0, 0, 0);
            Module1.InvalidateValue(snmp, 3, 0, (uint)txIndex, 0);
            Module1.InvalidateValue(snmp, 4, 0, (uint)txIndex, 0);
            Module1.InvalidateValue(snmp, 5, 0, (uint)txIndex, 0);

            for (i = 0; i < this.mpri_uiChPerBundle; i++)
            {
                Module1.InvalidateValue(snmp, 1, 0, (uint)txIndex, i);
                Module1.InvalidateValue(snmp, 0, 0, (uint)txIndex, i);
            }
        }

        private int mpri_UpdateScreen()
        {
            int error;

            mpri_VoidTx();
            // Loops until mpri_UpdateScreenTx returns 0 or the user answers No. The last error
            // code is returned, so 0 means the read completed.
            while (true)
            {
                error = mpri_UpdateScreenTx();
                if (error != 0)
                {
                    if (MessageBox.Show("Could Not Read All Values\n    Retry?", "Error",
                        MessageBoxButton.YesNo) ==
                        MessageBoxResult.No) break;
                }
                else break;
            }
            return error;
        }

        private unsafe int mpri_FlushData()
        {
            int error = 0;

            while (true)
            {
                // Code 2 for this transmitter is written first, and the channels only if that
                // write succeeds; a retry repeats both writes.
                error = Module1.WriteValue(snmp, 2, 0, (uint)this.txIndex, 0);
                if (error == 0)
                {
                    error = Module1.WriteTxChannels(snmp, (uint)this.txIndex, 0);
                }
                if (error != 0)
                {
                    if (MessageBox.Show("Could Not Write All Variables\n\n" +
                        "                    Retry ?", "Error",
                        MessageBoxButton.YesNo
                        ) == MessageBoxResult.No) break;
                }
                else break;
            }

            // Nonzero here means the user declined to retry after a failed write.
            return error;
        }

        // Toggle All Same check mark
        private void ApplyAllSame()
        {
            uint i;
            int index = txSubFormat[0].SelectedIndex;
            // Channel 1 stays editable as the source. With a bundle of 4 channels, boxes 2 to 4
            // take its selection and are disabled when checked, or are re-enabled when unchecked.
            for (i = 1; i < mpri_uiChPerBundle; i++)
            {
                if (allSame.IsChecked == true)
                {
                    txSubFormat[i].SelectedIndex = index;
                    txSubFormat[i].IsEnabled = false;
                }
                else
                {
                    txSubFormat[i].IsEnabled = true;
                }
            }
        }

        // Clear all sub map values
        private void ClearSubMaps()
        {
            uint i;
            // Only the channels in the bundle are set to "0", and only the text boxes change here.
            for (i = 0; i < mpri_uiChPerBundle; i++)
            {
                txSubMap[i].Text = "0";
            }
        }
    }
}
