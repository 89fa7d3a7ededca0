/*
 * Runs the main configuration window for one device. It loads CalrilixManagement.xaml, hooks event
 * setters onto three XAML styles, and lists each transmitter and receiver with its bundle number
 * in an ObservableCollection of RxTx. UpdateScreen invalidates the per-channel values, bulk-reads
 * them and rebuilds the list; if a bundle is out of range, it offers to disable persistence.
 * Bundle cells are edited in place: a click on an already selected row swaps in an editor
 * template, RxTx reports the changed item through handler, and CompleteEditBundle writes it back.
 * The child dialogs share one snmp object, which OnExit deletes when the window closes.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Shapes;


namespace CalriLix.ConfigDll
{
	internal partial class CalrilixManagementDialog
	{
		public CalrilixManagementDialog(CobraConfig config)
		{
			first = false;
			lastSelected = null;
			currentEditor = null;
			isEditing = false;
			isValidData = true;
			data = new ObservableCollection<RxTx>();
			mac = "";
			conductorStatus = 0;
			this.config = config;
			// Every RxTx built in GetData gets this delegate, so a bundle edit in the list reaches
			// OnBundleChanged and is remembered in editingRxTx.
			handler = new OnBundleChangedHandler(OnBundleChanged);
			editingRxTx = null;
			// An exception from either call escapes the constructor; CobraConfig.RunConfig catches
			// it and shows its message.
			InitComponent();
			InitSnmp();
		}

		public void ShowDialog(Window owner)
		{
			// Title, buttons and data are all set up before the modal loop starts, because
			// ShowDialog blocks until the window closes.
			InitDialog();
			UpdateScreen();
			window.Owner = owner;
			window.ShowDialog();
		}

		protected virtual void InitComponent()
		{
			EventSetter eventSetter = null;
			FileStream fileStream = File.OpenRead(CobraConfig.Path + "CalrilixManagement.xaml");
			window = (Window)XamlReader.Load(fileStream);
			fileStream.Close();

			conductor = (CheckBox)window.FindName("Conductor");
			ipAddress = (TextBox)window.FindName("IPAddress");
			snmpButton = (Button)window.FindName("SNMP");
			advancedButton = (Button)window.FindName("Advanced");
			reportButton = (Button)window.FindName("Report");
			configureButton = (Button)window.FindName("Configure");
			refreshButton = (Button)window.FindName("Refresh");
			okButton = (Button)window.FindName("OK");
			mainList = (ListView)window.FindName("MainList");
			revision = (Label)window.FindName("Revision");
			// Handlers go onto styles taken from the XAML, so every element using those styles
			// gets them. Setters can only be added before a style is first applied, which holds
			// because the list is filled only later, by UpdateScreen.
			textBoxStyle = (Style)window.FindName("TextBoxStyle");
			eventSetter = new EventSetter();
			eventSetter.Event = UIElement.MouseEnterEvent;
			eventSetter.Handler = new MouseEventHandler(OnTextBoxEnter);
			textBoxStyle.Setters.Add(eventSetter);
			eventSetter = new EventSetter();
			eventSetter.Event = UIElement.LostFocusEvent;
			eventSetter.Handler = new RoutedEventHandler(OnTextBoxLostFocus);
			textBoxStyle.Setters.Add(eventSetter);
			bundleStyle = (Style)window.FindName("BundleStyle");
			eventSetter = new EventSetter();
			eventSetter.Event = UIElement.PreviewMouseUpEvent;
			eventSetter.Handler = new MouseButtonEventHandler(OnBundlePreviewMouseUp);
			bundleStyle.Setters.Add(eventSetter);
			eventSetter = new EventSetter();
			eventSetter.Event = UIElement.KeyDownEvent;
			eventSetter.Handler = new KeyEventHandler(OnBundleKeyDown);
			bundleStyle.Setters.Add(eventSetter);
			listViewItemStyle = (Style)window.FindName("ListViewItemStyle");
			eventSetter = new EventSetter();
			eventSetter.Event = Control.MouseDoubleClickEvent;
			eventSetter.Handler = new MouseButtonEventHandler(OnListviewDoubleClick);
			listViewItemStyle.Setters.Add(eventSetter);
			eventSetter = new EventSetter();
			eventSetter.Event = UIElement.PreviewMouseUpEvent;
			eventSetter.Handler = new MouseButtonEventHandler(OnListviewPreviewMouseUp);
			listViewItemStyle.Setters.Add(eventSetter);
			snmpButton.Click += new RoutedEventHandler(OnSnmpButtonClick);
			advancedButton.Click += new RoutedEventHandler(OnAdvancedButtonClick);
			reportButton.Click += new RoutedEventHandler(OnReportButtonClick);
			configureButton.Click += new RoutedEventHandler(OnConfigureButtonClick);
			refreshButton.Click += new RoutedEventHandler(OnRefreshButtonClick);
			okButton.Click += new RoutedEventHandler(OnOKButtonClick);
			// Closing the window, by OK or otherwise, deletes the native snmp object through
			// OnExit.
			window.Closed += new EventHandler(OnExit);
		}
		
		protected void InitDialog()
		{
			this.ipAddress.Text = config.IP;
			this.window.Title = "CalriLix Configuration";
			this.revision.Content = "(.42)";
			// Hidden, unlike Collapsed, keeps the layout space of each switched-off button.
			snmpButton.Visibility = CobraConfig.IsEnable(config.Switches, UISwitch.EnableSnmp) ? Visibility.Visible : Visibility.Hidden;
			advancedButton.Visibility = CobraConfig.IsEnable(config.Switches, UISwitch.EnableAdvanced) ? Visibility.Visible : Visibility.Hidden;
			reportButton.Visibility = CobraConfig.IsEnable(config.Switches, UISwitch.EnableReport) ? Visibility.Visible : Visibility.Hidden;
			configureButton.Visibility = CobraConfig.IsEnable(config.Switches, UISwitch.EnableConfig) ? Visibility.Visible : Visibility.Hidden;
			return;
		}

		protected void UpdateScreen()
		{
			// Invalidation runs once; the loop below re-reads without invalidating again.
			VoidRxTx();
			// Example: a bundle of 70000 makes isValidData false. Answering Yes sets persistence
			// to 0 and reads again, so the prompt returns until the values are in range or the
			// user answers No. Either way, the list is then shown.
			while (true)
			{
				GetData();
				if (isValidData)
					break;
				MessageBoxResult result = MessageBox.Show("Invalid Values Detected!!\nDo you wish to restore factory defaults?", "Error", MessageBoxButton.YesNo);
				if (result == MessageBoxResult.Yes)
				{
					SetPersistence(0);
					MessageBox.Show("Persistence Disabled\nPlease reset device to restore defaults");
				}
				else
					break;
			}
			// Any nonzero status ticks the Conductor box.
			conductor.IsChecked = conductorStatus != 0;
			mainList.ItemsSource = data;
			return;
		}

		protected unsafe void OnSnmpButtonClick(object sender, RoutedEventArgs e)
		{
			// Child dialogs share this window's snmp pointer. Being modal, each closes before this
			// window can, and so before OnExit deletes it.
			GenericSnmpRWDialog genericSnmpRWDialog = new GenericSnmpRWDialog(this.snmp);
			genericSnmpRWDialog.ShowDialog(window);
		}

		protected unsafe void OnAdvancedButtonClick(object sender, RoutedEventArgs e)
		{
			AdvanceConfigurationDialog advanceConfigurationDialog = new AdvanceConfigurationDialog(snmp, CobraConfig.IsEnable(config.Switches, UISwitch.Enable23ms));
			advanceConfigurationDialog.ShowDialog(window);
		}

		protected unsafe void OnReportButtonClick(object sender, RoutedEventArgs e)
		{
			ReportDialog reportDialog = new ReportDialog(snmp, mac, this.config.IP);
			reportDialog.ShowDialog(window);
		}

		protected void OnConfigureButtonClick(object sender, RoutedEventArgs e)
		{
			ConfigureSelected();
		}

		protected void OnRefreshButtonClick(object sender, RoutedEventArgs e)
		{
			UpdateScreen();
		}

		protected void OnOKButtonClick(object sender, RoutedEventArgs e)
		{
			window.Close();
		}

		protected unsafe void OnExit(object sender, EventArgs e)
		{
			// The null check covers an snmp object that was never created.
			if (snmp != null)
			{
				Module1.DeleteSnmpObject(snmp, 1u);
			}
		}

		protected void OnListviewDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Double-click honours the same EnableConfig switch that hides the Configure button;
			// hiding the button alone would not block this path.
			if (CobraConfig.IsEnable(config.Switches, UISwitch.EnableConfig))
			{
				ConfigureSelected();
			}
			else
			{
				MessageBox.Show("Configuration is disabled!", "Error!");
			}
		}

		protected void OnBundlePreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			Control control = null;
			// While an edit is open, any click on a bundle cell commits the open editor, not the
			// clicked cell.
			if (isEditing)
			{
				CompleteEditBundle(currentEditor);
			}
			else
			{
				control = (Control)sender;
				currentEditor = control;
				// first is set by OnListviewPreviewMouseUp, a tunnelling handler on the enclosing
				// ListViewItem, so it runs before this one. Example: with row 1 selected, a click
				// on row 3's bundle sets first and only selects; a second click on row 3 clears
				// first and opens the editbox template.
				if (!first)
				{
					isEditing = true;
					control.Template = (ControlTemplate)window.Resources["editbox"];
					control.Focus();
				}
			}
		}

		protected void OnBundleChanged(object value)
		{
			// RxTx calls this only when its Bundle actually changes, so editingRxTx stays null
			// after an edit that keeps the old value.
			editingRxTx = (RxTx)value;
		}

		protected void OnBundleKeyDown(object sender, KeyEventArgs e)
		{
			// Enter commits the edit, using the key's sender as the control whose template is
			// restored.
			if (e.Key == Key.Return)
			{
				CompleteEditBundle(sender);
			}
		}

		protected void OnTextBoxEnter(object sender, MouseEventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			if (sender != null)
			{
				textBox.Focus();
				// Moving the caret to the end and then selecting from 0 leaves the whole text
				// selected once hovering has given the box focus.
				textBox.Select(textBox.Text.Length, 0);
				textBox.Select(0, textBox.Text.Length);
			}
		}

		protected void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			// Focus leaving the editor commits the edit, the same as Enter or a click.
			if (isEditing)
			{
				CompleteEditBundle(currentEditor);
			}
		}

		protected void OnListviewPreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Compares by reference with the item seen at the previous mouse-up.
			if (mainList.SelectedItem != lastSelected)
			{
				first = true;
				lastSelected = mainList.SelectedItem;
			}
			else
			{
				first = false;
			}
		}

		private void GetData()
		{
			int i = 0;
			RxTx txItem = null;
			RxTx rxTx = null;
			Mouse.OverrideCursor = Cursors.Wait;
			isValidData = true;
			mac = GetMacAddress();
			// Clearing the shared collection updates the bound ListView in place; ItemsSource
			// keeps pointing at the same object.
			data.Clear();
			ReadRxTxInBulk();
			// Transmitters are listed first, then receivers, each numbered from 1; Number - 1
			// later maps a row back to its device index.
			for (i = 0; i < GetTransmitterCount(); i++)
			{
				int bundle = GetTxBundle(i);
				int status = GetTxStatus(i);
				txItem = new RxTx(bundle, "Tx", i + 1, status, handler);
				data.Add(txItem);
				// Any bundle outside 0 to 65535 flags the whole read as invalid, which
				// UpdateScreen turns into the factory-defaults prompt.
				if (bundle < 0 || bundle > 65535)
				{
					isValidData = false;
				}
			}
			for (i = 0; i < GetReceiverCount(); i++)
			{
				int bundle = GetRxBundle(i);
				int status = GetRxStatus(i);
				rxTx = new RxTx(bundle, "Rx", i + 1, status, handler);
				data.Add(rxTx);
				if (bundle < 0 || bundle > 65535)
				{
					isValidData = false;
				}
			}
			// Here i equals the receiver count left by the loop above.
			conductorStatus = GetConductorStatus(i);
			Mouse.OverrideCursor = null;
			return;
		}

		private unsafe int GetTransmitterCount()
		{
			return (int)Module1.GetTxCount(snmp);
		}

		private unsafe void ConfigureSelected()
		{
			RxTx rxTx = null;
			TransmitterSettingDialog transmitterSettingDialog;
			ReceiverSettingDialog receiverSettingDialog = null;
			transmitterSettingDialog = null;
			// as yields null when nothing is selected, which leads to the message below.
			rxTx = mainList.SelectedItem as RxTx;
			if (rxTx == null)
			{
				MessageBox.Show("One selection (only) required");
				return;
			}
			bool enable23ms = CobraConfig.IsEnable(config.Switches, UISwitch.Enable23ms);
			bool ok = false;
			// Any type other than Rx is treated as a transmitter.
			if (rxTx.Type == "Rx")
			{
				receiverSettingDialog = new ReceiverSettingDialog(snmp, rxTx.Number - 1, enable23ms);
				receiverSettingDialog.ShowDialog(window);
				ok = receiverSettingDialog.IsOK;
			}
			else
			{
				transmitterSettingDialog = new TransmitterSettingDialog(snmp, rxTx.Number - 1, enable23ms);
				transmitterSettingDialog.ShowDialog(window);
				ok = transmitterSettingDialog.IsOK;
			}
			// The list is reloaded only when the child dialog reports IsOK.
			if (ok)
			{
				UpdateScreen();
			}
		}

		private unsafe int GetReceiverCount()
		{
			return (int)Module1.GetRxCount(snmp);
		}

		private unsafe void WriteRxBundle(int index, int value)
		{
			// SetValue stages the value at the channel index and WriteValue sends it. The write is
			// retried until it returns zero or the user answers No.
			Module1.SetValue(snmp, 10u, value, (uint)index, 0u);
			while (Module1.WriteValue(snmp, 10u, 0, (uint)index, 0u) != 0)
			{
				MessageBoxResult result = MessageBox.Show("Could Not Write Bundle; Retry?\n", "Error", MessageBoxButton.YesNo);
				if (result == MessageBoxResult.No)
					break;
			}
			return;
		}

		private unsafe void WriteTxBundle(int index, int value)
		{
			// Same as WriteRxBundle, with id 2, the id VoidRxTx and ReadRxTxInBulk use for
			// transmitters.
			Module1.SetValue(snmp, 2u, value, (uint)index, 0u);
			while (Module1.WriteValue(snmp, 2u, 0, (uint)index, 0u) != 0)
			{
				MessageBoxResult result = MessageBox.Show("Could Not Write Bundle; Retry?\n", "Error", MessageBoxButton.YesNo);
				if (result == MessageBoxResult.No)
					break;
			}
			return;
		}

		private unsafe void SetPersistence(int value)
		{
			Module1.SetValue(snmp, 15u, value, 0u, 0u);
			Module1.WriteValue(snmp, 15u, 1, 0u, 0u);

		}

		private unsafe void VoidRxTx()
		{
			int i = 0;
			// Invalidates two values per receiver and then two per transmitter: the same four ids
			// ReadRxTxInBulk reads afterwards.
			for (i = 0; i < GetReceiverCount(); i++)
			{
				Module1.InvalidateValue(snmp, 12u, 0, (uint)i, 0u);
				Module1.InvalidateValue(snmp, 10u, 0, (uint)i, 0u);
			}
			for (i = 0; i < GetTransmitterCount(); i++)
			{
				Module1.InvalidateValue(snmp, 2u, 0, (uint)i, 0u);
				Module1.InvalidateValue(snmp, 7u, 0, (uint)i, 0u);
			}
		}

		private unsafe void ReadRxTxInBulk()
		{
			uint i;
			// Four separate Begin/End batches, one per value id, each covering every channel
			// index; the transmitter count and the receiver count are each read once.
			uint count = Module1.GetTxCount(snmp);
			Module1.BeginBulkRead(snmp);
			for (i = 0u; i < count; i += 1u)
			{
				Module1.AddBulkValue(snmp, 2u, 1, i, 0u);
			}
			Module1.EndBulkRead(snmp);
			Module1.BeginBulkRead(snmp);
			for (i = 0u; i < count; i += 1u)
			{
				Module1.AddBulkValue(snmp, 7u, 1, i, 0u);
			}
			Module1.EndBulkRead(snmp);
			count = Module1.GetRxCount(snmp);
			Module1.BeginBulkRead(snmp);
			for (i = 0u; i < count; i += 1u)
			{
				Module1.AddBulkValue(snmp, 12u, 1, i, 0u);
			}
			Module1.EndBulkRead(snmp);
			Module1.BeginBulkRead(snmp);
			for (i = 0u; i < count; i += 1u)
			{
				Module1.AddBulkValue(snmp, 10u, 1, i, 0u);
			}
			Module1.EndBulkRead(snmp);

		}

		private void CompleteEditBundle(object sender)
		{
			Control control = null;
			if (isEditing)
			{
				// isEditing is cleared first, so a later call through OnTextBoxLostFocus or
				// OnBundlePreviewMouseUp skips the template swap.
				isEditing = false;
				control = (Control)sender;
				control.Template = (ControlTemplate)window.Resources["uneditbox"];
			}
			if (editingRxTx == null)
			{
				return;
			}
			// Example: Rx item number 2 with bundle 500 writes 500 at receiver index 1. A bundle
			// of 70000 shows the range message, and UpdateScreen reloads the device values,
			// replacing the typed one.
			if (editingRxTx.Bundle >= 0 && editingRxTx.Bundle <= 65535)
			{
				if (editingRxTx.Type == "Rx")
				{
					WriteRxBundle(editingRxTx.Number - 1, editingRxTx.Bundle);
				}
				else
				{
					WriteTxBundle(editingRxTx.Number - 1, editingRxTx.Bundle);
				}
			}
			else
			{
				MessageBox.Show("Bundle number must be in 0~65535!", "Error");
				UpdateScreen();
			}
			// Reset so that the next commit writes only if another change is reported.
			editingRxTx = null;
			return;
		}

		private Window window;

		private CheckBox conductor;

		private TextBox ipAddress;

		private Button snmpButton;

		private Button advancedButton;

		private Button reportButton;

		private Button configureButton;

		private Button refreshButton;

		private Button okButton;

		private ListView mainList;

		private Label revision;

		private Style bundleStyle;

		private Style textBoxStyle;

		private Style listViewItemStyle;

		/// <summary>
		/// False when the last GetData read a bundle outside 0 to 65535.
		/// </summary>
		private bool isValidData;

		private CobraConfig config;

		private unsafe CCobraSNMP* snmp;

		private string mac;

		/// <summary>
		/// Conductor status from the last GetData; any nonzero value ticks the box.
		/// </summary>
		private int conductorStatus;

		private ObservableCollection<RxTx> data;

		private OnBundleChangedHandler handler;

		private RxTx editingRxTx;

		/// <summary>
		/// True while a bundle cell shows the editbox template.
		/// </summary>
		private bool isEditing;

		/// <summary>
		/// The bundle control last clicked, whose template CompleteEditBundle restores on a click
		/// or on focus loss.
		/// </summary>
		private Control currentEditor;

		/// <summary>
		/// True when the last mouse-up changed the selected row; it stops that same click from
		/// opening the editor.
		/// </summary>
		private bool first;

		/// <summary>
		/// Item selected at the previous list mouse-up, used to tell a first click from a repeat.
		/// </summary>
		private object lastSelected;
	}
}
