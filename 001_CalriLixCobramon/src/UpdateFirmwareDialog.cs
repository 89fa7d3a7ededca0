/*
 * Shows a modal dialog for picking firmware for one device unit and collects the update options
 * the user chooses. The constructor loads the window from XAML, and ShowDialog sets up the
 * controls from the unit's type and the app's AdvancedFeature flag before it shows them. The
 * `versions` list and the ListBox items are kept in the same order, so a selected index maps back
 * to a Version. When the user presses Update, OnUpdate checks that the file suits the device,
 * works out the boot, code and config codes, and asks the user to confirm any warnings. Only then
 * does it set IsOK, so the caller reads the results through the properties after ShowDialog
 * returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Text;
using System.Collections.Generic;
using CalriLix.PACNFirm;
using Version = CalriLix.PACNFirm.Version;

namespace CalriLix.Cobramon
{
    class UpdateFirmwareDialog
    {
        /// <summary>
        /// Device type codes, matched against unit.type and Version.type.
        /// </summary>
        const int CN_RAVE = 0;
        const int CN_REFER = 1;
        const int CN_CM1 = 2;
        const int CN_CM1AMD = 3;
        const int CN_CM2 = 4;
        const int CN_CM2AMD = 5;

        /// <summary>
        /// These are the exact byte lengths a firmware file must have for each device family in
        /// OnUpdate: 0x020000 is 131072 bytes, 0x080000 is 524288, and CM1 and CM2 both need
        /// 0x100000, which is 1048576.
        /// </summary>
        static readonly int FILESIZE_RAVE = 0x020000;
        static readonly int FILESIZE_REFER = 0x080000;
        static readonly int FILESIZE_CM1 = 0x100000;
        static readonly int FILESIZE_CM2 = 0x100000;


        /// <summary>
        /// This stays null if InitComponent failed, and ShowDialog then returns without showing
        /// anything.
        /// </summary>
        Window window;

        Label version;
        ListBox versionList;

        CheckBox applyToAll;
        CheckBox showAll;

        RadioButton bootNecessary;
        RadioButton bootDifferent;
        RadioButton bootUnconditionally;

        RadioButton codeDifferent;
        RadioButton codeUnconditionally;

        RadioButton configAutomatic;
        RadioButton configDifferent;
        RadioButton configNever;
        RadioButton configUnconditionally;

        Button update;
        Button cancel;

        StackPanel advanced;

        private string ip;
        private int hwRev;
        private Unit unit;
        /// <summary>
        /// This list is kept parallel to versionList.Items: item i is versions[i].name, and
        /// OnUpdate relies on that when it maps SelectedIndex back to a Version.
        /// </summary>
        private List<Version> versions;

        private bool isOK;

        private Version selectVersion;
        /// <summary>
        /// updateBoot is 0 for necessary, 1 for different and 2 for unconditional. updateCode is 0
        /// for different and 1 for unconditional. updateConfig is 0 for never, 1 for different and
        /// 2 for unconditional. A 3 meaning automatic is turned into 1 or 0 before OnUpdate
        /// finishes.
        /// </summary>
        private int updateBoot;
        private int updateCode;
        private int updateConfig;
        private bool applyAll;

        /// <summary>
        /// The window loads straight away. The results are cleared so that a dialog closed by
        /// Cancel or the close box reports IsOK false and all option codes as zero.
        /// </summary>
        public UpdateFirmwareDialog(string ip, Unit unit)
        {
            this.ip = ip;
            this.unit = unit;
            versions = new List<Version>();
            hwRev = -1;

            isOK = false;
            selectVersion = null;
            updateBoot = 0;
            updateCode = 0;
            updateConfig = 0;
            applyAll = false;

            InitComponent();
        }

        /// <summary>
        /// InitDialog runs on every call, just before the window shows, so the controls match the
        /// current unit. The call blocks until the window closes.
        /// </summary>
        public void ShowDialog(Window owner)
        {
            if (window == null)
                return;
            InitDialog();

            window.Owner = owner;
            window.ShowDialog();
        }

        public bool IsOK { get { return isOK; } }
        public Version SelectVersion { get { return selectVersion; } }
        public int UpdateBoot { get { return updateBoot; } }
        public int UpdateCode { get { return updateCode; } }
        public int UpdateConfig { get { return updateConfig; } }
        public bool ApplyAll { get { return applyAll; } }

        /// <summary>
        /// Loads the window from loose XAML under the resource path at run time, so every FindName
        /// key here must match an x:Name in that file. On failure only a message box appears; a
        /// window that did not load is not shown, and IsOK stays false.
        /// </summary>
        protected virtual void InitComponent()
        {
            FileStream stream = null;
            string rescPath = null;

            try
            {
                CobramonApp app = CobramonApp.GetApp();
                rescPath = CobramonApp.ResourcePath;

                stream = File.OpenRead(rescPath + "UpdateFirmwareDialog.xaml");
                window = (Window)System.Windows.Markup.XamlReader.Load(stream);
                // The stream is closed once XamlReader.Load has read it. The catch block closes it
                // too, in case Load or a cast throws before this line.
                stream.Close();

                version = (Label)window.FindName("Version");
                versionList = (ListBox)window.FindName("VersionList");

                applyToAll = (CheckBox)window.FindName("ApplyAll");
                showAll = (CheckBox)window.FindName("ShowAll");

                bootNecessary = (RadioButton)window.FindName("BootNecessary");
                bootDifferent = (RadioButton)window.FindName("BootDifferent");
                bootUnconditionally = (RadioButton)window.FindName("BootUnconditionally");

                codeDifferent = (RadioButton)window.FindName("CodeDifferent");
                codeUnconditionally = (RadioButton)window.FindName("CodeUnconditionally");

                configAutomatic = (RadioButton)window.FindName("ConfigAutomatic");
                configDifferent = (RadioButton)window.FindName("ConfigDifferent");
                configNever = (RadioButton)window.FindName("ConfigNever");
                configUnconditionally = (RadioButton)window.FindName("ConfigUnconditionally");

                update = (Button)window.FindName("Update");
                cancel = (Button)window.FindName("Cancel");

                advanced = (StackPanel)window.FindName("Advanced");

                // The handlers are wired once here, because the constructor is the only caller.
                update.Click += new RoutedEventHandler(OnUpdate);
                cancel.Click += new RoutedEventHandler(OnCancel);
                showAll.Click += new RoutedEventHandler(OnShowAll);
            }
            catch (Exception e)
            {
                if (stream != null)
                    stream.Close();
                MessageBox.Show("Dialog Initializing Error : " + e.Message);
            }
        }

        protected void InitDialog()
        {
            CobramonApp app = CobramonApp.GetApp();

            Version suitable;

            if (app.AdvancedFeature == 0)
            {
                // Hidden alone would keep the panel's layout space, so its height is also set to 0
                // to collapse the gap.
                advanced.Visibility = Visibility.Hidden;
                advanced.Height = 0;
            }

            codeDifferent.IsChecked = true;
            bootNecessary.IsChecked = true;

            // Only the CM2 and CM2AMD types support configuration choices. For every other type
            // the options are locked and set to Never.
            if (unit.type != CN_CM2 && unit.type != CN_CM2AMD)
            {
                configDifferent.IsEnabled = false;
                configAutomatic.IsEnabled = false;
                configUnconditionally.IsEnabled = false;
                configNever.IsEnabled = false;

                configNever.IsChecked = true;
            }
            else
            {
                configAutomatic.IsChecked = true;
            }

            // When custom is empty, the list holds only compatible versions, and the preferred one
            // is preselected by matching its name against the string items.
            if (unit.custom.Length == 0)
            {
                version.Content = unit.ver.name;
                this.ShowCompatibleVersion();

                // get prefered
                suitable = app.UManager.Upload.find_prefered(unit.ver);
                versionList.SelectedValue = suitable.name;
            }
            else
            {
                // For custom firmware this branch fills no list unless advanced features are on.
                // In that case every version of the same type is listed, and ShowAll is ticked so
                // the checkbox matches the list.
                if (app.AdvancedFeature == 0)
                {
                    version.Content = "Unknown";
                }
                else
                {
                    version.Content = String.Format("[custom : {0}]", unit.custom);
                    this.ShowAllVersion();
                    showAll.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// The lists from both lookups are merged, first the versions compatible with unit.ver and
        /// then those compatible with unit.custom_ver. Only entries whose exists is true are kept,
        /// and duplicates are not removed. For example, if the first lookup has 3 entries with 2
        /// existing and the second has 1 existing, the list shows 3 names in that order.
        /// </summary>
        protected void ShowCompatibleVersion()
        {
            VersionVector compVersion = null;
            VersionVector customVersion = null;

            Updater updater = null;

            versions.Clear();
            versionList.Items.Clear();

            updater = CobramonApp.GetApp().UManager.Upload;

            compVersion = updater.find_compatible(unit.ver);
            customVersion = updater.find_compatible(unit.custom_ver);

            VersionVector list = compVersion;

            // This loop runs twice: the first pass walks compVersion, and the swap at its end
            // makes the second pass walk customVersion.
            for (int j = 0; j < 2; ++j)
            {
                for (int i = 0; i < list.length; ++i)
                {
                    if (list[i].exists)
                    {
                        versions.Add(list[i]);
                    }
                }

                list = customVersion;
            }
                               
            for (int i= 0; i<versions.Count; ++i)
            {
                versionList.Items.Add(versions[i].name);
            }
        }

        /// <summary>
        /// Versions are filtered by the unit type and by the hardware type looked up for this
        /// unit's IP address. Both lists are filled in the same step, so they stay parallel.
        /// </summary>
        protected void ShowAllVersion()
        {
            VersionVector versList = null;           
            Updater updater = null;

            versions.Clear();
            versionList.Items.Clear();

            updater = CobramonApp.GetApp().UManager.Upload;

            int hwType = CobramonApp.GetApp().PManager.GetHWType(ip);

            versList = updater.find_sametype(unit.type, hwType);

            for (int i = 0; i < versList.length; i++)
            {
                if (versList[i].exists)
                {
                    versions.Add(versList[i]);
                    versionList.Items.Add(versList[i].name);
                }
            }
        }

        /// <summary>
        /// The steps go in this order: check the selection, read the file size, match the size and
        /// type, work out the option codes, run the update check and its warnings, and only then
        /// commit. Any early return leaves the window open with isOK unchanged.
        /// </summary>
        protected void OnUpdate(object sender, RoutedEventArgs e)
        {
            StringBuilder message = null;

            if (versionList.SelectedItem == null)
            {
                MessageBox.Show("No Firmware is Selected\nPlease Select Firmware", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            else
            {
                bool check = false;
                UpdateCheck updateCheck = null;

                string t;
                bool boot;
                bool conf;

                selectVersion = versions[versionList.SelectedIndex];

                int fileSize = 0;
                try
                {
                    // Only the file length is read here. If the file cannot be opened, the update
                    // stops before any check.
                    FileStream stream = new FileStream(selectVersion.path, FileMode.Open, FileAccess.Read);
                    fileSize = (int)stream.Length;
                    stream.Close();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "Open file error!");
                    return;
                }

                // The AMD variants accept firmware of the plain family type. For example, a CM1AMD
                // unit passes with a 0x100000-byte file whose type is CN_CM1, but fails with a
                // 0x080000-byte file. A unit type not listed here leaves check false.
                switch (unit.type)
                {
                    case CN_RAVE:
                        if (fileSize == FILESIZE_RAVE && selectVersion.type == CN_RAVE)
                            check = true;
                        break;
                    case CN_REFER:
                        if (fileSize == FILESIZE_REFER && selectVersion.type == CN_REFER)
                            check = true;
                        break;
                    case CN_CM1:
                    case CN_CM1AMD:
                        if (fileSize == FILESIZE_CM1 && selectVersion.type == CN_CM1)
                        {
                            check = true;
                        }
                        break;
                    case CN_CM2:
                    case CN_CM2AMD:
                        if (fileSize == FILESIZE_CM2 && selectVersion.type == CN_CM2)
                        {
                            check = true;
                        }
                        break;
                }

                if (check == false)
                {
                    MessageBox.Show("The selected version is not suitable for this device.", "Select Version");
                    return;
                }
                                

                message = new StringBuilder();

                CobramonApp app = CobramonApp.GetApp();
                if (app.AdvancedFeature == 0)
                {
                    // Without advanced features, all three codes stay 0 whatever the radio buttons
                    // show.
                    updateBoot = 0;
                    updateCode = 0;
                    updateConfig = 0;
                }
                else
                {
                    // In each chained conditional the first checked button wins, and no match
                    // falls through to 0.
                    updateBoot = bootDifferent.IsChecked.Value ? 1 : bootUnconditionally.IsChecked.Value ? 2 : 0;

                    updateCode = codeUnconditionally.IsChecked.Value ? 1 : 0;

                    updateConfig = configAutomatic.IsChecked.Value ? 3 : configUnconditionally.IsChecked.Value ? 2 : configDifferent.IsChecked.Value ? 1 : 0;

                    // Automatic becomes 1 (update if different) when the current version is
                    // compatible with the selected one, and 0 otherwise, so the caller never
                    // receives 3.
                    if (updateConfig == 3)
                    {
                        if (unit.ver.is_compatible(selectVersion))
                            updateConfig = 1;
                        else
                            updateConfig = 0;
                    }
                }
                               

                // Check for boot/config update
                updateCheck = unit.check_update(selectVersion);
                if (updateCheck == null)
                {
                    // If the check fails, the user can still go on with OK. The update then
                    // commits without the reprogramming warning.
                    if (MessageBox.Show("Update check error!", "Select Version", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                        return;
                }
                else
                {
                    // A boot warning appears when the check reports an update or a difference, or
                    // when the user chose a boot option. The code option has no effect on the
                    // warnings.
                    boot = updateCheck.boot_update || updateCheck.boot_differs || updateBoot != 0;
                    conf = updateCheck.config_update || updateConfig != 0;

                    if (boot && conf)
                        t = "boot code and configuration records.";
                    else if (boot)
                        t = "boot code.";
                    else if (conf)
                        t = "configuration records.";
                    else
                        t = "";

                    if (!String.IsNullOrEmpty(t))
                        message.AppendFormat("Updating to this version requires reprogramming the {0} The CalriLix device may become inoperable in the event of failure.", t);

                    // This note is added even when t is empty, so a RAVE unit always shows a
                    // confirmation prompt.
                    if (unit.type == CN_RAVE)
                    {
                        message.Append("\r\n\r\n Due to system constraints, failure during this RAVE firmware upgrade may render the device inoperable.");
                    }

                    if (message.ToString().Length != 0)
                    {
                        if (MessageBox.Show(message.ToString(), "Select Version", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                            return;
                    }
                }

                // The choices are committed only after every confirmation has been accepted.
                applyAll = applyToAll.IsChecked.Value;
                isOK = true;
                window.Close();
            }
        }

        /// <summary>
        /// This closes the window without touching any results.
        /// </summary>
        protected void OnCancel(object sender, RoutedEventArgs e)
        {
            window.Close();
        }

        /// <summary>
        /// This rebuilds the list from scratch, which clears the current selection.
        /// </summary>
        protected void OnShowAll(object sender, RoutedEventArgs e)
        {
            if (showAll.IsChecked.Value)
            {
                this.ShowAllVersion();
            }
            else
            {
                this.ShowCompatibleVersion();
            }
        }
    }
}
