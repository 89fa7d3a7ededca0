/*
 * Runs a WPF device-discovery window whose layout is loaded at runtime from a XAML file. The
 * constructor wires commands, menu handlers and two dispatcher timers, then initializes the app's
 * managers. ShowDialog builds the grid columns and the header menu, binds the list to the
 * discovery manager's shared row collection, starts the timers and blocks until the window closes.
 * Each row is a dictionary keyed by column header text, so binding, copying, sorting and edits all
 * look cells up by header name. Code that touches the rows, the columns or the sort state first
 * takes a monitor on one shared lock object.
 */
using System; 
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input; 
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Data;
using CalriLix.ConfigDll;
using CalriLix.PACNDisco;


namespace CalriLix.Cobramon
{
	internal partial class CalriLixDiscoveryDialog
	{
		// Commands & Key Gestures
		static RoutedCommand selectAllCommand = new RoutedCommand("SelectAllCommand", typeof(CalriLixDiscoveryDialog));
		/// <summary>
		/// Routed commands owned by this type. InitComponent binds each one to a handler and to a
		/// window-level key gesture, so the shortcut works anywhere in the window.
		/// </summary>
		static RoutedCommand copyCommand = new RoutedCommand("CopyCommand", typeof(CalriLixDiscoveryDialog));
		static RoutedCommand refreshCommand = new RoutedCommand("RefreshCommand", typeof(CalriLixDiscoveryDialog));
		/// <summary>
		/// The third argument is only the display text shown beside the menu item; the key and
		/// modifier decide what is matched.
		/// </summary>
		static KeyGesture selectAllKey = new KeyGesture(Key.A, ModifierKeys.Control, "Ctrl + A");
		static KeyGesture copyKey = new KeyGesture(Key.C, ModifierKeys.Control, "Ctrl + C");
		static KeyGesture refreshKey = new KeyGesture(Key.F5, ModifierKeys.None, "F5");
	
		/// <summary>
		/// Filled by InitComponent with FindName lookups, so each name used there must exist in the
		/// XAML. Otherwise the field stays null and the first use fails.
		/// </summary>
		Window window;
		TextBlock devices;
		TextBlock active;
		TextBlock dead;
		TextBlock status;
		ListView deviceList;
		Menu mainMenu;
		MenuItem updateFirmware;
		MenuItem newIP;
		MenuItem closeDlg;
		MenuItem copy;
		MenuItem selectAll;
		MenuItem refresh;
		MenuItem columnChooser;
		MenuItem options;
		MenuItem configure;
		MenuItem report;
		MenuItem about;
		MenuItem preference;
		MenuItem more; // "More"
		ContextMenu headerContextMenu;
		ContextMenu listViewContextMenu;
		MenuItem contextUpdateFirmware;
		MenuItem contextNewIP;
		MenuItem contextCloseDlg;
		MenuItem contextCopy;
		MenuItem contextSelectAll;
		MenuItem contextRefresh;
		MenuItem contextColumnChooser;
		MenuItem contextOptions;
		MenuItem contextConfigure;
		MenuItem contextReport;
		MenuItem contextAbout;
		MenuItem contextPreference;
		
		Style style;
		Style columnHeaderStyle;

	
		List<GridViewColumn> columns = new List<GridViewColumn>();
		/// <summary>
		/// Set to the discovery manager's Values. It serves as the list's ItemsSource and is sorted
		/// in place, so row positions here match deviceList.Items and SelectedIndex.
		/// </summary>
		ObservableCollection<Dictionary<string, string>> values;
		/// <summary>
		/// Fires every ScrRefreshPeriod milliseconds to re-poll and redraw the device rows.
		/// </summary>
		DispatcherTimer refreshTimer;
		/// <summary>
		/// Fires every 200 ms to re-enable the selection-dependent menu items. No selection-change
		/// event is used for this.
		/// </summary>
		DispatcherTimer uiTimer;
		
		/// <summary>
		/// The shared lock object. Monitor is re-entrant, so a handler that holds it can still call
		/// Refresh, which enters it again.
		/// </summary>
		object criticalSection;
		/// <summary>
		/// The header whose arrow is shown and whose column drives SortValues. Null means no
		/// sorting is applied.
		/// </summary>
		GridViewColumnHeader lastSortHeader;
		ListSortDirection direction;  // Use to record sorting direction

		public CalriLixDiscoveryDialog()
		{
			// Must run first, because it loads the window and creates the named elements and
			// timers that later steps use.
			InitComponent();
			//
			CobramonApp.GetApp().OManager.Init();
			CobramonApp.GetApp().PManager.Init();
			CobramonApp.GetApp().DManager.Init();
			
			// Read after DManager.Init, so this field holds the collection the discovery manager
			// fills.
			values = CobramonApp.GetApp().DManager.Values;
			
			criticalSection = "CriticalSection";
			direction = ListSortDirection.Ascending;
			lastSortHeader = null;
		}
		
		public void ShowDialog()
		{
			InitDialog();
			// Blocks until the window is closed. The dialog result is not used.
			bool? result = window.ShowDialog();
		}
		
		/// <summary>
		/// Persists layout by grid position. Columns 0 to 2 are assumed to be S, IP Address and MAC
		/// Address, in the order CreateColumns adds them.
		/// </summary>
		public void SaveLayout()
		{
			GridViewColumn column;
			CalriLixElementCollection onDefaultWidth = null;
			GridView gv = null;
			onDefaultWidth = null;
			column = null;

			gv = (GridView)deviceList.View;
			onDefaultWidth = CalriLixConfiguration.Section.WidthOfDefaultColumns;
			// Cleared first, so only the three keys written below remain. They match the keys
			// CreateColumns reads back with defaults of 20, 100 and 100.
			onDefaultWidth.Clear();
			
			column = gv.Columns[0];
			// ActualWidth is truncated, so a width of 99.6 is stored as "99".
			onDefaultWidth.Add("Status Col Width", string.Format("{0}", (int)column.ActualWidth));
			column = gv.Columns[1];
			onDefaultWidth.Add("IP Address", string.Format("{0}", (int)column.ActualWidth));
			column = gv.Columns[2];
			onDefaultWidth.Add("MAC Address", string.Format("{0}", (int)column.ActualWidth));
			
			// Writes the watch columns' widths and order into the column manager before
			// OManager.Save persists them.
			StoreWatchColumnLayout();
			
			CobramonApp.GetApp().OManager.Save();
		}

		public Window GetWindow()
		{
			return window;
		}
		
		protected virtual void InitComponent() 
		{
			EventSetter setter;
			KeyBinding key;
			CommandBinding command = null;
			key = null;
			setter = null;

			// Load XAML
			//
			FileStream xamlContent = File.OpenRead(CobramonApp.ResourcePath + "CobramonDialog.xaml");
			// The whole element tree is built from the file before FindName can resolve any names.
			window = (Window)(System.Windows.Markup.XamlReader.Load(xamlContent));
			xamlContent.Close();
			//
			// Look up the named elements
			deviceList = (ListView)window.FindName("DeviceList");
			devices = (TextBlock)window.FindName("Devices");
			active = (TextBlock)window.FindName("Active");
			dead = (TextBlock)window.FindName("Dead");
			status = (TextBlock)window.FindName("Status");
			mainMenu = (Menu)window.FindName("MainMenu");
			// 
			about = (MenuItem)window.FindName("menu_about");
			updateFirmware = (MenuItem)window.FindName("menu_update_firmware");
			newIP = (MenuItem)window.FindName("menu_new_IP");
			closeDlg = (MenuItem)window.FindName("menu_daliog_close");
			copy = (MenuItem)window.FindName("menu_copy");
			selectAll = (MenuItem)window.FindName("menu_select_all");
			refresh = (MenuItem)window.FindName("menu_refresh");
			columnChooser = (MenuItem)window.FindName("menu_column_chooser");
			options = (MenuItem)window.FindName("menu_options");
			configure = (MenuItem)window.FindName("menu_configure");
			report = (MenuItem)window.FindName("menu_report");
			preference = (MenuItem)window.FindName("menu_preference");
			// Context menu for column header
			headerContextMenu = (ContextMenu)window.FindName("HeaderContextMenu");
			more = (MenuItem)window.FindName("menu_more");              // "More ..." in context menu
		
			// Context menu items
			//
			contextAbout = (MenuItem)window.FindName("contextmenu_about");
			contextUpdateFirmware = (MenuItem)window.FindName("contextmenu_update_firmware");
			contextNewIP = (MenuItem)window.FindName("contextmenu_new_IP");
			contextCloseDlg = (MenuItem)window.FindName("contextmenu_daliog_close");
			contextCopy = (MenuItem)window.FindName("contextmenu_copy");
			contextSelectAll = (MenuItem)window.FindName("contextmenu_select_all");
			contextRefresh = (MenuItem)window.FindName("contextmenu_refresh");
			contextColumnChooser = (MenuItem)window.FindName("contextmenu_column_chooser");
			contextOptions = (MenuItem)window.FindName("contextmenu_options");
			contextConfigure = (MenuItem)window.FindName("contextmenu_configure");
			contextReport = (MenuItem)window.FindName("contextmenu_report");
			contextPreference = (MenuItem)window.FindName("contextmenu_preference");
			// ListView context menu
			//
			listViewContextMenu = (ContextMenu)window.FindName("ListViewContextMenu");
			// Connect the routed command commands menu items with keyboard gestures.  
			selectAll.Command = selectAllCommand;
			command = new CommandBinding(selectAllCommand, SelectAll);
			window.CommandBindings.Add(command);
			key = new KeyBinding(selectAllCommand, selectAllKey);
			window.InputBindings.Add(key);
			//
			copy.Command = copyCommand;
			// CanCopy gates this command, so the main Copy item and Ctrl+C are disabled while
			// nothing is selected.
			command = new CommandBinding(copyCommand, CopyToClipboard, CanCopy);
			window.CommandBindings.Add(command);
			key = new KeyBinding(copyCommand, copyKey);
			window.InputBindings.Add(key);
			//
			refresh.Command = refreshCommand;
			command = new CommandBinding(refreshCommand, OnRefresh);
			window.CommandBindings.Add(command);
			key = new KeyBinding(refreshCommand, refreshKey);
			window.InputBindings.Add(key);
			//
			// The event handlers for context menu - appear by mouse right click.
			contextUpdateFirmware.Click += new RoutedEventHandler(ShowUpdateFirmwareDialog);
			contextNewIP.Click += new RoutedEventHandler(ShowNewIPDialog);
			contextCloseDlg.Click += new RoutedEventHandler(CloseDialog);
			contextCopy.Click += new RoutedEventHandler(OnCopy);
			contextRefresh.Click += new RoutedEventHandler(OnRefreshContext);
			contextSelectAll.Click += new RoutedEventHandler(OnSelectAll);
			contextColumnChooser.Click += new RoutedEventHandler(ShowColumnChooserDialog);
			contextOptions.Click += new RoutedEventHandler(ShowOptionsDialog);
			contextAbout.Click += new RoutedEventHandler(ShowAboutDialog);
			contextReport.Click += new RoutedEventHandler(ShowReportDialog);
			contextConfigure.Click += new RoutedEventHandler(ShowConfigureDialog);
			contextPreference.Click += new RoutedEventHandler(OnPreference);
			// Dbclick event handler
			style  =(Style)window.FindName("ListViewItemStyle");
			setter = new EventSetter();
			setter.Event = Control.MouseDoubleClickEvent;
			setter.Handler = new MouseButtonEventHandler(OnDeviceDoubleClick);
			style.Setters.Add(setter);
			// Column header's clicked event. 
			columnHeaderStyle = (Style)window.FindName("ColumnHeaderSyle");
			setter = new EventSetter();
			setter.Event = ButtonBase.ClickEvent;
			setter.Handler = new RoutedEventHandler(OnColumnHeader);
			columnHeaderStyle.Setters.Add(setter);
			// Set the event handlers for menu items ...
			// Set the event handlers, note: the copy and refresh command are handled by "KeyGesture"
			updateFirmware.Click += new RoutedEventHandler(ShowUpdateFirmwareDialog);
			newIP.Click += new RoutedEventHandler(ShowNewIPDialog);
			closeDlg.Click += new RoutedEventHandler(CloseDialog);
			columnChooser.Click += new RoutedEventHandler(ShowColumnChooserDialog);
			options.Click += new RoutedEventHandler(ShowOptionsDialog);
			about.Click += new RoutedEventHandler(ShowAboutDialog);
			report.Click += new RoutedEventHandler(ShowReportDialog);
			configure.Click += new RoutedEventHandler(ShowConfigureDialog);
			preference.Click += new RoutedEventHandler(OnPreference);
			// More ... in header context menu
			more.Click += new RoutedEventHandler(ShowColumnChooserDialog);
			// Pops up header context menu
			headerContextMenu.Opened += new RoutedEventHandler(OnHeaderContextMenuOpen);	
			//
			// Set the event handlers for timer ...
			refreshTimer = new DispatcherTimer();
			// The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds, so
			// ScrRefreshPeriod is read as milliseconds.
			TimeSpan t = new TimeSpan(0, 0, 0,0, CobramonApp.GetApp().ScrRefreshPeriod);
			refreshTimer.Interval = t;
			refreshTimer.Tick += new EventHandler(OnRefreshTimer);
			//
			uiTimer = new DispatcherTimer();
			TimeSpan t1 = new TimeSpan(0, 0, 0, 0, 200);// milli-seconds.
			uiTimer.Interval = t1;
			uiTimer.Tick += new EventHandler(OnUITimer);
		}
		
		protected void InitDialog()
		{
			// Columns are built before the list is bound. CreateColumns also drops any previous
			// sort header, because those header objects are discarded.
			CreateColumns();
			CreateHeaderContextMenu();
			UpdateMenu();
			deviceList.ItemsSource = values;

			TimeSpan t = new TimeSpan(0, 0, 0, 0, CobramonApp.GetApp().ScrRefreshPeriod);
			// Re-read here, so a changed refresh period takes effect the next time the dialog is
			// shown.
			refreshTimer.Interval = t;
			refreshTimer.Start();
			//
			TimeSpan t1 = new TimeSpan(0, 0, 0, 0, 200);// milli-seconds.
			uiTimer.Interval = t1;
			uiTimer.Start();

			// Fills the list right away instead of waiting for the first timer tick.
			Refresh();
		}

		protected void ShowUpdateFirmwareDialog(object sender, RoutedEventArgs e)
		{
			int indices;
			string[] ips = null;
			UpdaterManager updater = null;
			Dictionary<string, string> dictionary = null;
			updater = CobramonApp.GetApp().UManager;
			// The IPs are gathered in SelectedItems order. With nothing selected, the method
			// returns before the updater is touched.
			indices = deviceList.SelectedItems.Count;
			
			if (indices <= 0)
				return;
			ips = new string[indices];
			for (int i = 0; i < indices; ++i)
			{
				dictionary = (Dictionary<string, string>)deviceList.SelectedItems[i];
				ips[i] = dictionary["IP Address"];
			}
			try
			{
				updater.Init();
				updater.Update(ips);
			}
			catch (Exception ex)
			{
				// Failures from Init or Update are shown in the status bar rather than thrown to
				// the dispatcher.
				status.Text = ex.Message;
			}
		}
		
		protected void ShowNewIPDialog(object sender, RoutedEventArgs e)
		{
			int index;
			IPAddressDialog ipDialog;
			DiscoManager discoManager;
			string ip = null;
			string mac;
			string subnet = null;

			discoManager = null;
			ipDialog = null;
			// SelectedIndex is used to index values directly, which relies on the list showing
			// values in the same order.
			index = deviceList.SelectedIndex;
			if (index < 0)
				return;
			ip = values[index]["IP Address"];
			mac = values[index]["MAC Address"];
			discoManager = CobramonApp.GetApp().DManager;
			// The current adapter's subnet is passed to the IP dialog together with the device's
			// present IP and MAC.
			subnet = discoManager.Adapters[discoManager.CurrentAdapter].ip_subnet; // "169.254"

			ipDialog = new IPAddressDialog(ip,mac,subnet);
			ipDialog.ShowDialog(window);
			// When the dialog returns the same IP, nothing changes.
			if (ipDialog.IP != ip)
			{
				// The new IP goes to the row's device, found by its MAC, and to the row, so the list
				// shows it before the next discovery pass; the poller's watch moves with it, for a
				// device that is alive.
				CobramonApp.GetApp().DManager.GetDevice(mac).ip =ipDialog.IP; 
				// The watch on the old address is ended before any watch on the new one begins, so
				// the old IP is no longer polled.
				CobramonApp.GetApp().PManager.Poller.end_device_watch(ip);
				// The new IP is only watched when the row's status cell shows the active icon. A
				// dead device stays unwatched.
				if (values[index]["S"] == CobramonApp.ActiveIcon)
					CobramonApp.GetApp().PManager.AddToWatch(ipDialog.IP);
				values[index]["IP Address"] = ipDialog.IP;
				// The rows are plain dictionaries that raise no change events, so the list must be
				// told to re-read them.
				deviceList.Items.Refresh();
			}
		}
		
		protected void CloseDialog(object sender, RoutedEventArgs e)
		{
			window.Close();
		}
		
		protected void ShowColumnChooserDialog(object sender, RoutedEventArgs e)
		{
			OidManagementDialog dialog = null; 
			// Saves the current widths and order first, so the chooser starts from the layout on
			// screen.
			StoreWatchColumnLayout();  // Save current columns sequence first.
			dialog = new OidManagementDialog();
			dialog.ShowDialog(window);
			
			// Update "Discovery" dialog when column rearranged. 
			if (dialog.IsWatchColumnModified )
			{
				// Rebuilding the columns and resetting device data are done under the lock, so no
				// sort or refresh runs against a half-built column set. Refresh re-enters the same
				// lock.
				Monitor.Enter(criticalSection);
				try
				{
					Mouse.OverrideCursor = Cursors.Wait;
					CreateColumns();
					CobramonApp.GetApp().DManager.Reset();
					Refresh();
					Mouse.OverrideCursor = null;
				}
				finally
				{
					Monitor.Exit(criticalSection);
				}
			}
		}
		
		protected void ShowOptionsDialog(object sender, RoutedEventArgs e)
		{
			ConfigurationDialog dialog = null;
			dialog = new ConfigurationDialog();
			dialog.ShowDialog(window);
		}
		
		protected void ShowAboutDialog(object sender, RoutedEventArgs e)
		{
			AboutDialog dialog = null;
			dialog = new AboutDialog();
			dialog.ShowDialog(window);
		}

		protected void ShowReportDialog(object sender, RoutedEventArgs e)
		{
			// GetCobraConfig needs a selected row. The Report and Configure items are disabled by
			// UpdateMenu while nothing is selected.
			GetCobraConfig().RunReport(window);
		}

		protected void ShowConfigureDialog(object sender, RoutedEventArgs e)
		{
			GetCobraConfig().RunConfig(window);
		}
		
		protected void CopyToClipboard(object sender, ExecutedRoutedEventArgs e)
		{
			CopyRecords();
		}
		
		protected void OnRefresh(object sender, ExecutedRoutedEventArgs e)
		{
			// Baselines are cleared and device data reset under the lock. Refresh runs afterwards
			// and takes the lock on its own.
			Monitor.Enter(criticalSection);
			try
			{
				// Counters shown relative to their first value start again from the next poll.
				CobramonApp.GetApp().DManager.ClearCounterBaselines(); // Refresh all devices. 
				CobramonApp.GetApp().DManager.Reset();
			}
			finally
			{
				Monitor.Exit(criticalSection);
			}
			Refresh();
		}

		////////////////	
		protected void OnDeviceDoubleClick(object sender, MouseButtonEventArgs e)
		{
			CobraConfig cobra = null;
			Dictionary<string, string> dictionary = null;
			cobra = null;
			
			// Uses the double-clicked row itself, not the selection.
			dictionary = (Dictionary<string, string>)((ListViewItem)sender).Content;
			cobra = GetCobraConfig();
			// Replaces the IP and MAC that GetCobraConfig took from the selected row with the
			// clicked row's values.
			cobra.IP = dictionary["IP Address"];
			cobra.Mac = dictionary["MAC Address"];
			cobra.RunConfig(window);
		}

		protected void OnHeaderContextMenuOpen(object sender, RoutedEventArgs e)
		{
			int index;
			string header = null;
			MenuItem item = null;
			Column column = null;
			column = null;
			// The last two items come from the XAML ("More" and a separator). The column items are
			// inserted ahead of them by CreateHeaderContextMenu, so only the leading items are
			// synced.
			for (index = 0 ; index < headerContextMenu.Items.Count - 2; ++index) // Exclude ...more... two item (more, Separator)
			{
				item = (MenuItem)(headerContextMenu.Items[index]);
				header = (string)(item.Header);
				column = CobramonApp.GetApp().OManager.GetByName(header);
				if (column != null)
				{
					// Brings the check marks in line with the current watch state. A change made
					// in the column chooser is then reflected the next time the menu opens.
					item.IsChecked = column.IsWatching;
				}
			}
		}
		
		protected void HeaderContextMenuHandler(object sender, RoutedEventArgs e)
		{
			Column column;
			GridViewColumn gridColumn;
			GridView gv;
			MenuItem item = null;
			column = null;
			gv = null;
			gridColumn = null;			
			item = (MenuItem)sender;
			// The items are checkable, so IsChecked already holds the new state when Click fires.
			// Checked means "add the column", unchecked means "remove it".
			bool check = item.IsChecked;
			
			column = CobramonApp.GetApp().OManager.GetByName((string)item.Header);
			gv = (GridView)deviceList.View;
			
			if (check)
			{
				// Built the same way CreateColumns builds watch columns. The binding path "[name]"
				// indexes the row dictionary by header.
				gridColumn = new GridViewColumn();
				gridColumn.Header = column.Name;
				gridColumn.DisplayMemberBinding = new System.Windows.Data.Binding(string.Format("[{0}]", column.Name));
				gridColumn.Width = column.Width;
				
				if (column.Name == "sysDescription" || column.Name == "sysDescr")
				{
					gridColumn.CellTemplate = (DataTemplate)window.Resources["TextListViewItem"];
				}
				else
				{
					gridColumn.CellTemplate = (DataTemplate)window.Resources["NumberListViewItem"];
				}
				Monitor.Enter(criticalSection);
				try
				{
					CobramonApp.GetApp().DManager.AddWatchColumn(column);
					// The new column is appended at the far right, after all existing columns.
					gv.Columns.Add(gridColumn);
				}
				finally
				{
					Monitor.Exit(criticalSection);
				}
			}
			else
			{
				Monitor.Enter(criticalSection);
				try
				{
					// The column is located by header text, because its position may have changed
					// through drag reordering.
					int index = GetColumnIndex(column.Name);
					CobramonApp.GetApp().DManager.EndWatchColumn(column);
					// If the removed column is the current sort column, the sort header is
					// dropped. Otherwise SortValues would keep sorting by a column that is gone.
					if (lastSortHeader != null && lastSortHeader.Column == gv.Columns[index])
						lastSortHeader = null;
					gv.Columns.RemoveAt(index);
				}
				finally
				{
					Monitor.Exit(criticalSection);
				}
			}
			deviceList.Items.Refresh(); 
		}
		
		protected void OnRefreshTimer(object sender, EventArgs e)
		{
			Refresh();
		}

		protected void OnUITimer(object sender, EventArgs e)
		{
			UpdateMenu();
		}

		// Event handler for the preference menu items
		protected void OnPreference(object sender, RoutedEventArgs e)
		{
			DiscoOptionDialog dialog = null;
			dialog = new DiscoOptionDialog();
			dialog.ShowDialog(window);
		}
		
		protected void SelectAll(object sender, ExecutedRoutedEventArgs e)
		{
			deviceList.SelectedItems.Clear();
			for (int i = 0; i < deviceList.Items.Count; ++i)
			{
				deviceList.SelectedItems.Add(deviceList.Items[i]);
			}
		}

		// DeviceList's column header clicking handler. 
		// . It support ascending and descending order.
		protected void OnColumnHeader(object sender, RoutedEventArgs e)
		{
			GridViewColumnHeader target = null;
			target = (GridViewColumnHeader)(e.OriginalSource);
			// The filler header that pads the space right of the last column has no Column, so
			// clicks on it are ignored.
			if (target.Column == null)
				return;
			Monitor.Enter(criticalSection);
			try
			{
				// Clicking a new header removes the arrow from the old one and starts ascending.
				// Clicking the same header again flips the direction. For example, clicking IP,
				// IP, then MAC gives ascending, descending, then ascending by MAC.
				if (lastSortHeader != target)
				{
					if (lastSortHeader != null)
					{
						lastSortHeader.Column.HeaderTemplate = null;
					}
					lastSortHeader = target;
					// A newly clicked column starts in ascending order.
					direction = ListSortDirection.Ascending;  
				}
				else
				{
					direction = (direction == ListSortDirection.Ascending) ? ListSortDirection.Descending : ListSortDirection.Ascending;
				}
				if (direction == ListSortDirection.Ascending)
				{
					target.Column.HeaderTemplate = (DataTemplate)window.Resources["HeaderTemplateArrowUp"];
				}
				else
				{
					target.Column.HeaderTemplate = (DataTemplate)window.Resources["HeaderTemplateArrowDown"];
				}
				// Sorting reorders values itself rather than a collection view, so positions stay
				// aligned with SelectedIndex.
				SortValues();
				deviceList.Items.Refresh();
			}
			finally
			{
				Monitor.Exit(criticalSection);
			}
		}
		
		// Enable/Disable copy routed command. 
		protected void CanCopy(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = deviceList.SelectedItem != null;
		}
		
		// Copy to clipboard.
		protected void OnCopy(object sender, RoutedEventArgs e)
		{
			CopyRecords();
		}
		
		// Selected rows, in list order, one line each: the columns after the status icon,
		// tab-separated.
		private void CopyRecords()
		{
			GridView gv = (GridView)deviceList.View;
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			string value;
			for (int i = 0; i < deviceList.Items.Count; ++i)
			{
				// The loop walks Items rather than SelectedItems, so lines come out in list order,
				// not in the order rows were clicked.
				if (!deviceList.SelectedItems.Contains(deviceList.Items[i]))
					continue;
				Dictionary<string, string> record = (Dictionary<string, string>)deviceList.Items[i];
				// Starts at 1 to skip the status icon column. Cells are looked up by header, so
				// the output follows the columns' current on-screen order.
				for (int j = 1; j < gv.Columns.Count; ++j)
				{
					// TryGetValue resets value to null on a miss, so a missing cell appends
					// nothing and never repeats the previous cell. A row with IP "a" and MAC "m"
					// and no other columns gives "a", a TAB, "m", then CRLF.
					record.TryGetValue((string)gv.Columns[j].Header, out value);
					text.Append(j > 1 ? "\t" : "").Append(value);
				}
				text.Append("\r\n");
			}
			Clipboard.SetText(text.ToString());
		}
		
		// Context Select all
		protected void OnSelectAll(object sender, RoutedEventArgs e)
		{
			deviceList.SelectedItems.Clear();
			for (int i = 0; i < deviceList.Items.Count; ++i)
			{
				deviceList.SelectedItems.Add(deviceList.Items[i]);
			}
		}	
		
		// Context refresh 
		protected void OnRefreshContext(object sender, RoutedEventArgs e)
		{
			Monitor.Enter(criticalSection);
			try
			{
				CobramonApp.GetApp().DManager.ClearCounterBaselines(); // Refresh all devices. 
				CobramonApp.GetApp().DManager.Reset();
			}
			finally
			{
				Monitor.Exit(criticalSection);
			}
			Refresh();
		}

		private void UpdateMenu()
		{
			// Driven by uiTimer rather than a selection event. The context Copy item is handled
			// here because it is not bound to the command.
			bool select = deviceList.SelectedItem != null;
			configure.IsEnabled = select;
			report.IsEnabled = select;
			updateFirmware.IsEnabled = select;
			newIP.IsEnabled = select;
			// Context menu. 
			contextConfigure.IsEnabled = select;
			contextCopy.IsEnabled = select;
			contextReport.IsEnabled = select;
			contextUpdateFirmware.IsEnabled = select;
			contextNewIP.IsEnabled = select;
		}
		
		private void CreateColumns()
		{
			GridViewColumn column;
			List<Column> columns = null;
			GridView gv = null;
			column = null;
			columns = null;

			gv = (GridView)deviceList.View;
			
			// A full rebuild: three fixed columns with persisted widths, then the manager's watch
			// columns in list order.
			gv.Columns.Clear();			
			// The old headers are discarded, so the sort header is cleared. The direction field is
			// kept, but it has no effect until a header is clicked again.
			lastSortHeader = null;
			column = new GridViewColumn();
			column.Header = "S";
			column.CellTemplate = (DataTemplate)window.Resources["ActiveGraphic"];
			// The status column has only a cell template and no binding path.
			column.Width = CalriLixConfiguration.GetValue("WidthOfDefaultColumns", "Status Col Width", 20);
			
			gv.Columns.Add(column);
			column = new GridViewColumn();
			column.Header = "IP Address";
			column.DisplayMemberBinding = new System.Windows.Data.Binding(string.Format("[{0}]", "IP Address"));
			column.CellTemplate = (DataTemplate)window.Resources["TextListViewItem"];
			column.Width = CalriLixConfiguration.GetValue("WidthOfDefaultColumns", "IP Address", 100);
			gv.Columns.Add(column);
			column = new GridViewColumn();
			column.Header = "MAC Address";
			column.DisplayMemberBinding = new System.Windows.Data.Binding(string.Format("[{0}]", "MAC Address"));
			column.CellTemplate = (DataTemplate)window.Resources["TextListViewItem"];
			column.Width = CalriLixConfiguration.GetValue("WidthOfDefaultColumns", "MAC Address", 100);
			gv.Columns.Add(column);
			
			columns = CobramonApp.GetApp().OManager.WatchColumns;
			for (int i = 0; i < columns.Count; ++i)
			{
				column = new GridViewColumn();
				column.Header = columns[i].Name;
				column.DisplayMemberBinding = new System.Windows.Data.Binding(string.Format("[{0}]", columns[i].Name));
				column.Width = columns[i].Width;
				
				// Description columns use the text template. Every other watch column uses the
				// number template.
				if (columns[i].Name == "sysDescription" || columns[i].Name == "sysDescr")
				{
					column.CellTemplate = (DataTemplate)window.Resources["TextListViewItem"];
				}
				else
				{
					column.CellTemplate = (DataTemplate)window.Resources["NumberListViewItem"];
				}
				gv.Columns.Add(column);
			}
		}
		
		private void Refresh()
		{
			// This local shadows the devices TextBlock field, which is why the field is written
			// below as this.devices.
			List<Device> devices = null;
			int index;

			Monitor.Enter(criticalSection);
			try
			{	
				// New poll data may arrive in any order, so the current sort is reapplied before
				// the list is redrawn.
				CobramonApp.GetApp().DManager.RefreshDevice();
				SortValues();
				deviceList.Items.Refresh();
				devices = CobramonApp.GetApp().DManager.Devices;
				//
				// The Decvice infomation counter. 
				index = 0;
				for (int i = 0; i < devices.Count; ++i)
				{
					// Active means valid and younger than AgeToDie, and dead is everything else.
					// For example, 5 devices with 3 valid and young ones show "Devices: 5",
					// "Active: 3" and "Dead: 2".
					if (devices[i].valid && devices[i].age < CobramonApp.GetApp().AgeToDie)
						++index;
				}
				this.devices.Text = string.Format("Devices: {0}", devices.Count);
				active.Text = string.Format("Active: {0}", index);
				dead.Text = string.Format("Dead: {0}", devices.Count - index);
			}
			catch (Exception ex)
			{
				// Any failure is shown in the status bar. The lock is still released in finally.
				status.Text = ex.Message;
			}
			finally
			{
				Monitor.Exit(criticalSection);
			}
		}
		
		private CobraConfig GetCobraConfig()
		{
			CobraConfig config = null;
			int i;
			int index;
			string value;
			string enable = null;
			config = new CobraConfig();
			CobramonApp.GetApp();
			// The path is pointing to resource path.
			CobraConfig.Path = CobramonApp.ResourcePath;
			//
			index = deviceList.SelectedIndex;
			config.IP = values[index]["IP Address"];
			config.Mac = values[index]["MAC Address"];
			
			// Count all device ips, and selected ips in discvoeyUI. 
			for (i = 0; i < deviceList.Items.Count; ++i)
			{
				// Rows not showing the dead icon are added to deviceIPs. Those that are also
				// selected are added to selectedDeviceIPs. Row i of Items and of values is assumed
				// to be the same record.
				if (values[i]["S"] != CobramonApp.DeadIcon)
				{
					config.deviceIPs.Add(values[i]["IP Address"]);
					if (deviceList.SelectedItems.Contains(deviceList.Items[i]))
					{
						config.selectedDeviceIPs.Add(values[i]["IP Address"]);
					}
				}
			}
			// Read settings from the configuration, with defaults if key not found. 
			config.ReadCommunity = CalriLixConfiguration.GetValue("CommonSetting", "CC_ReadCommunity", "Public");
			config.WriteCommunity = CalriLixConfiguration.GetValue("CommonSetting", "CC_WriteCommunity", "Private");
			config.Timeout = CalriLixConfiguration.GetValue("CommonSetting", "CC_Timeout", 5000);
			config.Retries = CalriLixConfiguration.GetValue("CommonSetting", "CC_Retries", 2);
			config.Delay = CalriLixConfiguration.GetValue("CommonSetting", "CC_Delay", 100);
			enable = "0";
			value = CalriLixConfiguration.GetValue("CommonSetting", "CC_Enable", enable);
			//
			try
			{
				// Enum.Parse accepts flag names, including comma-separated lists, or a numeric
				// string. The default "0" yields an empty flag set.
				config.Switches = (UISwitch)(Enum.Parse(typeof(UISwitch), value));
				value = CalriLixConfiguration.GetValue("CommonSetting", "CC_UIMask", enable);
				config.SwitchMask = (UISwitch)(Enum.Parse(typeof(UISwitch), value));
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format("CC_Enable or CC_UIMask format error! {0}", ex.Message), "Error!");
				// If either setting fails to parse, both switches and mask are replaced by these
				// fixed sets, even when the first value parsed.
				config.Switches = UISwitch.UIS_CONFIG | UISwitch.UIS_ADVANCED;
				config.SwitchMask = UISwitch.UIS_CONFIG | UISwitch.UIS_REPORT | UISwitch.UIS_ADVANCED | UISwitch.UIS_SNMP;
			}
			config.Type = 1; // The config is invoked from "Discovery UI".  
			return config;
		}
		
		private void CreateHeaderContextMenu()
		{
			int i;
			MenuItem item;
			int count;
			List<Column> columns = null;
			RoutedEventHandler eventHandler = null;
			columns = null;
			item = null;
			eventHandler = new RoutedEventHandler(this.HeaderContextMenuHandler);
	
			columns = new List<Column>();
			List<Column> all = CobramonApp.GetApp().OManager.WatchColumns;
			
			// Collect watch and suspend columns, sorted by name
			for (int j = 0; j < 2; ++j)
			{
				for (i = 0; i < all.Count; ++i)
				{
					columns.Add(all[i]);
				}
				all = CobramonApp.GetApp().OManager.SuspendColumns;
			}
			columns.Sort(Column.CompareByName);
			
			// Build context menu items from columns with "IsDefault = true"
			
			count = 0;
			for (i = 0; i < columns.Count; ++i)
			{
				// Only columns flagged IsDefault get an item. They are inserted at positions 0, 1,
				// 2 and so on in name order, ahead of the XAML's fixed items.
				if (columns[i].IsDefault)
				{
					item = new MenuItem();
					item.Header = columns[i].Name;
					item.IsCheckable = true;
					item.IsChecked = columns[i].IsWatching;
					item.Click += eventHandler;
					headerContextMenu.Items.Insert(count,item);
					++count;
				}
			}
		}
		
		private void SortValues()
		{
			string column = null;
			Column item = null;
			// No header has been clicked, or the sort column was removed, so the row order is left
			// as it is.
			if (lastSortHeader == null)
				return;
			column = (string)lastSortHeader.Column.Header;
			item = CobramonApp.GetApp().OManager.GetByName(column);
			// A header with no matching Column, such as a fixed column the manager may not know,
			// or a column not flagged SortByInteger, sorts as text.
			if (item != null && item.SortByInteger)
			{
				SortByInteger(column);
			}
			else
			{
				SortByText(column);
			}
		}

		private int GetColumnIndex(string name)
		{
			int i;
			int index;
			GridView gv = null;
			string header = null;
			GridViewColumn column = null;
			header = null;
			gv = (GridView)deviceList.View;
			// Returns the first column whose header equals name exactly, or -1 if none does.
			index = -1; // Not found.
			for (i = 0; i < gv.Columns.Count; ++i)
			{	
				column = gv.Columns[i];
				header = (string)column.Header;
				if (name == header)
				{
					index = i;
					break;
				}
			}
			return index;
		}
		
		private void StoreWatchColumnLayout()
		{
			int i;
			int order;
			List<Column> columns = null;
			GridViewColumn column = null;
			GridView gv = null;
			
			columns = null;
			column = null;
			gv = (GridView)deviceList.View;
			
			columns = CobramonApp.GetApp().OManager.WatchColumns;
			for (i = 0; i < columns.Count; ++i)
			{
				// Records each watch column's current grid position and actual width. Positions
				// count the three fixed columns, so the first watch column can be at 3 or later.
				order = GetColumnIndex(columns[i].Name);
				column = gv.Columns[order];
				columns[i].Width = (int)column.ActualWidth;
				columns[i].Order = order;
			}
			// Sorts by recorded position and renumbers from zero. For example, positions 3, 5 and
			// 4 become orders 0, 2 and 1 on the matching columns.
			columns.Sort(Column.CompareByOrder);
			for (i = 0; i < columns.Count; ++i)
			{
				columns[i].Order = i;
			}
		}
		
		private void SortByText(string name)
		{
			int i;
			int j;
			Dictionary<string, string> record = null;
			record = null;
			
			int count = values.Count;
			// An in-place bubble sort that swaps neighbours only on a strict comparison, so equal
			// cells keep their relative order. Each swap replaces items in the observable
			// collection, and the cost is quadratic in the row count.
			for (i = 0; i < count; ++i)
			{
				for (j = count - 1; j > i; --j)
				{
					if (direction == ListSortDirection.Ascending)
					{
						// Uses string CompareTo, which is culture-sensitive. A row without this
						// key throws KeyNotFoundException, which Refresh shows in the status bar.
						if (values[j][name].CompareTo(values[j - 1][name]) < 0)
						{
							record = values[j];
							values[j] = values[j - 1];
							values[j - 1] = record;
						}
					}
					else
					{
						if (values[j][name].CompareTo(values[j - 1][name]) > 0)
						{
							record = values[j];
							values[j] = values[j - 1];
							values[j - 1] = record;
						}
					}
				}
			}
		}
		
		private void SortByInteger(string name)
		{
			int i;
			int j;
			Dictionary<string, string> record;
			int count;
			int next = 0;
			int prev = 0;
			record = null;
			
			count = values.Count;
			for (i = 0; i < count; ++i)
			{
				for (j = count - 1; j > i; --j)
				{
					// A cell that fails to parse counts as 0, so empty or non-numeric cells sort
					// as if they were zero.
					Int32.TryParse(values[j][name],out next);
					Int32.TryParse(values[j - 1][name],out prev);
					// The && binds tighter than ||, so the swap happens when ascending and next <
					// prev, or when descending and next > prev. For "12" above "3" in ascending
					// order, 3 < 12 and the two are swapped.
					if (direction == ListSortDirection.Ascending && next < prev || direction != ListSortDirection.Ascending &&
						next > prev)
					{
						record = values[j];
						values[j] = values[j - 1];
						values[j - 1] = record;
					}
				}
			}
		}
	}
}
