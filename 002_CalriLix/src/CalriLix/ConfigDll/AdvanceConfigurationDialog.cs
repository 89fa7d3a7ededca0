/*
 * Shows a modal dialog, built from AdvanceConfiguration.xaml, for device values reached through
 * the native snmp object. InitComponent loads the window, binds the named controls and hooks the
 * four button handlers. ShowDialog then shows it only if InitDialog succeeds. Refresh marks
 * sixteen values invalid and re-reads them, retrying while the user asks to. Apply and OK both
 * validate and flush the data only on a zero result; OK then closes the window.
 */
using Microsoft.VisualC;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Shapes;



namespace CalriLix.ConfigDll
{
	internal partial class AdvanceConfigurationDialog
	{
		public void ShowDialog(Window owner)
		{
			// A false InitDialog result returns before Owner is set, so the window is never shown.
			if (!InitDialog())
				return;
			// Owner ties the modal window to the calling window so it stays in front of it.
			window.Owner = owner;
			window.ShowDialog();
		}

		protected virtual void InitComponent()
		{
			FileStream fileStream = null;
			// The XAML is read from CobraConfig.Path, so that folder must hold
			// AdvanceConfiguration.xaml; if the file is missing, File.OpenRead throws before any
			// control is bound.
			fileStream = File.OpenRead(CobraConfig.Path + "AdvanceConfiguration.xaml");
			window = (Window)XamlReader.Load(fileStream);
			fileStream.Close();

			// FindName returns null for a name the XAML does not define. The casts pass null
			// through, so a missing text box shows up only on first use, while a missing button
			// throws at the handler hookup below.
			this.persistence = (CheckBox)this.window.FindName("Persistence");
			this.name = (TextBox)this.window.FindName("Name");
			this.location = (TextBox)this.window.FindName("Location");
			this.contact = (TextBox)this.window.FindName("Contact");
			this.conductorPriority = (TextBox)this.window.FindName("ConductorPriority");
			this.serialFormat = (TextBox)this.window.FindName("SerialFormat");
			this.serialBaud = (TextBox)this.window.FindName("SerialBaud");
			this.serialPPeriod = (TextBox)this.window.FindName("SerialPPeriod");
			this.serialRxMAC = (TextBox)this.window.FindName("SerialRxMAC");
			this.serialTxMAC = (TextBox)this.window.FindName("SerialTxMAC");
			this.procMode = (TextBox)this.window.FindName("ProcMode");
			this.tagEnable = (TextBox)this.window.FindName("TagEnable");
			this.hmiMode = (TextBox)this.window.FindName("HMIMode");
			this.freeCycles = (TextBox)this.window.FindName("FreeCycles");
			this.netMask = (TextBox)this.window.FindName("NetMask");
			this.modeRateControl = (ComboBox)this.window.FindName("ModeRateControl");
			this.refreshButton = (Button)this.window.FindName("Refresh");
			this.applyButton = (Button)this.window.FindName("Apply");
			this.okButton = (Button)this.window.FindName("OK");
			this.cancelButton = (Button)this.window.FindName("Cancel");

			this.okButton.Click += new RoutedEventHandler(this.OnOKButtonClick);
			this.applyButton.Click += new RoutedEventHandler(this.OnApplyButtonClick);
			this.refreshButton.Click += new RoutedEventHandler(this.OnRefreshButtonClick);
			this.cancelButton.Click += new RoutedEventHandler(this.OnCancelButtonClick);
		}

		protected void OnOKButtonClick(object sender, RoutedEventArgs e)
		{
			// Data are flushed only when validation returns zero, but the window closes either
			// way.
			if (mpri_Validate() == 0)
			{
				mpri_FlushData();
			}
			window.Close();
		}

		protected void OnRefreshButtonClick(object sender, RoutedEventArgs e)
		{
			// A nonzero result means the user declined to retry, and the dialog is then closed.
			if (mpri_UpdateScreen() != 0)
			{
				window.Close();
			}
		}

		protected void OnApplyButtonClick(object sender, RoutedEventArgs e)
		{
			// Same check as OK, but the window stays open for more edits.
			if (mpri_Validate() == 0)
			{
				mpri_FlushData();
			}
		}

		protected void OnCancelButtonClick(object sender, RoutedEventArgs e)
		{
			window.Close();
		}

		private int mpri_UpdateScreen()
		{
			// Invalidation runs once, before the loop, not again on each retry.
			mpri_VoidAll();
			int result;
			// Loops until mpri_UpdateScreenAll returns zero or the user answers No. The last
			// result is returned, so zero means success and nonzero means the user gave up.
			while (true) {
				result = mpri_UpdateScreenAll();
				if (result != 0) {
					if (MessageBox.Show("Could Not Update Values\n    Retry?", "Error", MessageBoxButton.YesNo) == MessageBoxResult.No) {
						break;
					}
				} else {
					break;
				}
			}
			return result;
		}

		private unsafe void mpri_VoidAll() {
			Module1.InvalidateValue(snmp, 15u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 45u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 44u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 50u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 20u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 32u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 33u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 34u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 35u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 36u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 13u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 41u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 40u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 42u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 48u, 0, 0u, 0u);
			Module1.InvalidateValue(snmp, 43u, 0, 0u, 0u);
		}

		/// <summary>
		/// Native SNMP object pointer passed to the Module1 calls in this dialog.
		/// </summary>
		private unsafe CCobraSNMP* snmp;

		private bool enable23ms;

		private int mpri_ModeRateWriteable;

		private int mpri_ProcModeWriteable;

		private int mpri_TagEnableWriteable;

		private int mpri_iIFType;

		private int mpri_ModeRateSize;

		private int mpri_SubFormatSize;

		private Window window;

		private CheckBox persistence;

		private TextBox name;

		private TextBox location;

		private TextBox contact;

		private TextBox conductorPriority;

		private TextBox serialFormat;

		private TextBox serialBaud;

		private TextBox serialPPeriod;

		private TextBox serialRxMAC;

		private TextBox serialTxMAC;

		private TextBox procMode;

		private TextBox tagEnable;

		private TextBox hmiMode;

		private TextBox freeCycles;

		private TextBox netMask;

		private ComboBox modeRateControl;

		private Button refreshButton;

		private Button applyButton;

		private Button okButton;

		private Button cancelButton;
	}
}
