/*
 * Edits one receiver's bundle number and per-channel sub map values through the CCobraSNMP state,
 * using a window loaded from ReceiverSettings.xaml. ShowDialog runs InitDialog, which reads the
 * channel count and fills the screen through mpri_UpdateScreen; if that read is abandoned, the
 * window is not shown. Refresh repeats the read. Apply and OK pass the entries through
 * mpri_Validate, which stages them with Module1.SetValue, and then through mpri_FlushData, which
 * writes them. Read and write failures ask whether to retry, and IsOK reports whether OK finished
 * with both steps succeeding.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CalriLix.ConfigDll
{
    partial class ReceiverSettingDialog
    {
        // Number of sub formats available
        private int mpri_SubFormatSize;
        // Number of channels (lines) in a bundle (page)
        private uint mpri_uiChPerBundle;

        private Window window;              // Window itself;

        private TextBox bundle;             // Bundle number
        TextBox[] rxSubMap;                 // Receiver subscription map
        TextBox[] rxSubFormat;              // Receiver subscription format
        System.Windows.Shapes.Rectangle[] rxStatus;         // Status of the receiver

        private Button refresh;             // Refresh
        private Button apply;               // Apply changes
        private Button ok;                  // Apply changes and close
        private Button cancel;              // Cancel changes and close

        private unsafe CCobraSNMP* snmp;    // Data storage for SNMP library
        private int rxIndex;                // The current receiver index
        private bool isOK;                  // True when the OK button is pressed

        // Constructor
        public unsafe ReceiverSettingDialog(CCobraSNMP* snmp, int index, bool enable23ms)
        {
            this.snmp = snmp;
            rxIndex = index;
            isOK = false;
            // The sub format count is 21 when enable23ms is set and 18 otherwise.
            mpri_SubFormatSize = enable23ms ? 21 : 18;
            InitComponent();
        }

        // Process messageto show, but wait until dialog id done to return to caller
        public void ShowDialog(Window owner)
        {
            // Cleared on each showing, so IsOK reflects only the latest session of a reused
            // dialog.
            isOK = false;
            if (!InitDialog())
                return;
            window.Owner = owner;
            window.ShowDialog();
        }

        public bool IsOK { get { return isOK; } }

        // Initialize the Window and get control handles
        protected virtual void InitComponent()
        {
            FileStream stream = File.OpenRead(CobraConfig.Path + "ReceiverSettings.xaml");
            window = (Window)XamlReader.Load(stream);
            stream.Close();

            bundle = (TextBox)window.FindName("Bundle");
            // mpri_Validate accepts bundle numbers up to 65535; the 8-character limit only bounds
            // what can be typed.
            bundle.MaxLength = 8;
            rxSubMap = new TextBox[8];
            rxSubFormat = new TextBox[8];
            rxStatus = new System.Windows.Shapes.Rectangle[8];
            // The XAML must hold eight numbered controls of each kind, such as RxSubMap1 to
            // RxSubMap8. Sub format boxes are display only, and sub map entries are limited to
            // four characters, which is enough for the 512 maximum.
            for (int i = 0; i < 8; i++)
            {
                rxSubMap[i] = (TextBox)window.FindName("RxSubMap" + (i + 1));
                rxSubFormat[i] = (TextBox)window.FindName("RxSubFormat" + (i + 1));
                rxStatus[i] = (System.Windows.Shapes.Rectangle)window.FindName("RxStatus" + (i + 1));

                rxSubFormat[i].IsReadOnly = true;
                rxSubMap[i].MaxLength = 4;
            }

            refresh = (Button)window.FindName("Refresh");
            apply = (Button)window.FindName("Apply");
            ok = (Button)window.FindName("OK");
            cancel = (Button)window.FindName("Cancel");

            refresh.Click += new RoutedEventHandler(OnRefreshButtonClick);
            apply.Click += new RoutedEventHandler(OnApplyButtonClick);
            ok.Click += new RoutedEventHandler(OnOKButtonClick);
            cancel.Click += new RoutedEventHandler(OnCancelButtonClick);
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
            // Values are written only after all of them validate, and the wait cursor is cleared
            // whatever the outcome.
            if (mpri_Validate() == 0)
            {
                mpri_FlushData();
            }
            Mouse.OverrideCursor = null;
        }

        // Store current state and exit
        protected void OnOKButtonClick(Object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The && keeps the write from running when validation fails. The window closes and
            // isOK becomes true only if the write also succeeds; otherwise the dialog stays open
            // for correction.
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

        private unsafe bool InitDialog()
        {
            window.Title = String.Format("Receiver {0} Configuration", rxIndex + 1);

            // The channel count must be read before the first screen update, because mpri_VoidRx
            // and mpri_Validate loop over it to index the eight-element control arrays, so it must
            // not exceed 8.
            mpri_uiChPerBundle = Module1.GetRxChannelsPerBundle(snmp, (uint)this.rxIndex);

            if (this.mpri_UpdateScreen() != 0) 
            {
                window.Close();
                return false;
            }
            return true;
        }

        private unsafe void mpri_VoidRx()
        {
            uint i;

            // Module1.InvalidateValue is called with codes 9 and 8 for this receiver for each
            // channel in the bundle, before the screen is read again.
            for (i = 0; i < this.mpri_uiChPerBundle; i++)
            {
                Module1.InvalidateValue(snmp, 9, 0, (uint)rxIndex, i);
                Module1.InvalidateValue(snmp, 8, 0, (uint)rxIndex, i);
            }
        }

        private int mpri_UpdateScreen()
        {
            int error;

            mpri_VoidRx();
            // Loops until mpri_UpdateScreenRx returns 0 or the user answers No. The last error
            // code is returned, so 0 means the read completed.
            while (true)
            {
                error = mpri_UpdateScreenRx();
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

        private unsafe int mpri_Validate()
        {
            uint userData;
            uint i;
            bool isValid;

            // The bundle text must parse as a uint no greater than 65535, so "70000", "-1" and an
            // empty box are rejected. A valid value is staged with SetValue before the channels
            // are checked.
            if (uint.TryParse(bundle.Text, out userData) &&
                userData <= 65535)
            {
                Module1.SetValue(snmp, 10, userData, (uint) this.rxIndex, 0);
            }
            else
            {
                MessageBox.Show("Invalid Bundle Number", "Value Error");
                return 1;
            }

            isValid = true;
            // Each sub map must be 0 or within 1 to 512. Checking stops at the first bad entry,
            // and entries before it have already been staged with SetValue. For example, "513" in
            // the third box reports Channel 3, because i is zero based.
            for (i = 0; i < this.mpri_uiChPerBundle; i++)
            {
                if (uint.TryParse(rxSubMap[i].Text, out userData))
                {
                    if (userData != 0 && (userData < 1 || userData > 512))
                    {
                        isValid = false;
                        break;
                    }
                    Module1.SetValue(snmp, 8, userData, (uint) this.rxIndex, i);
                }
                else
                {
                    isValid = false;
                    break;
                }
            }

            if (!isValid)
            {
                MessageBox.Show("Invalid Value : SubMap, Channel " + (i + 1), "Value Error");
                return 1;
            }
            return 0;
        }

        private unsafe int mpri_FlushData()
        {
            int error = 0;

            while (true)
            {
                // The bundle value is written first, and the channel values only if that succeeds;
                // a retry repeats both writes.
                error = Module1.WriteValue(snmp, 10, 0, (uint) this.rxIndex, 0);
                if (error == 0)
                {
                    error = Module1.WriteRxChannels(snmp, (uint) this.rxIndex, 0);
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
    }
}
