/*
 * Edits the discovery options stored as strings under CommonSetting: read and write community
 * strings, timeout, retries, holdoff and a set of UI feature switches. ShowDialog reloads every
 * field from the configuration, with fallback defaults, each time it opens. OK validates the
 * numbers, writes each value back and closes; a failed check leaves the window open. The switches
 * are kept as a UISwitch flag combination, while a second stored mask decides which checkboxes are
 * visible.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using CalriLix;
using CalriLix.PACNDisco;
using CalriLix.ConfigDll;

namespace CalriLix.Cobramon
{
    internal class DiscoOptionDialog
    {
        public DiscoOptionDialog()
        {
            InitComponent();
        }

        /// <summary>
        /// InitDiscoOption runs before every show rather than in the constructor, so reopening the
        /// same instance picks up saved values.
        /// </summary>
        public void ShowDialog(Window owner)
        {
            InitDiscoOption();
            window.Owner = owner;
            window.ShowDialog();
        }

        protected virtual void InitComponent()
        {
            FileStream stream = null;
            stream = System.IO.File.OpenRead(CobramonApp.ResourcePath + "DiscoOptionDialog.xaml");
            window = XamlReader.Load(stream) as Window;
            stream.Close();

            readCommunity = window.FindName("ReadCommunity") as TextBox;
            writeCommunity = window.FindName("WriteCommunity") as TextBox;
            timeout = window.FindName("Timeout") as TextBox;
            retries = window.FindName("Retries") as TextBox;
            holdoff = window.FindName("Holdoff") as TextBox;
            enableConfig = window.FindName("EnableConfig") as CheckBox;
            enableAdvanced = window.FindName("EnableAdvanced") as CheckBox;
            enableReport = window.FindName("EnableReport") as CheckBox;
            enableSnmp = window.FindName("EnableSnmp") as CheckBox;
            enable23mS = window.FindName("Enable23mS") as CheckBox;
            ok = window.FindName("OK") as Button;
            cancel = window.FindName("Cancel") as Button; 
            ok.Click += new RoutedEventHandler(this.OnOK);
            cancel.Click += new RoutedEventHandler(this.OnCancel);
        }

        protected void OnOK(object sender, RoutedEventArgs e)
        {
            SaveDiscoOption();
        }

        protected void OnCancel(object sender, RoutedEventArgs e)
        {
            window.Close();
        }

        /// <summary>
        /// Nothing is written unless all three numbers parse; ValidateInput may also rewrite the
        /// timeout box, so the stored text is the adjusted value.
        /// </summary>
        protected void SaveDiscoOption()
        {
            // Starts with no switches and ORs in one flag per checked box; indeterminate boxes
            // count as unchecked.
            UISwitch s = 0;

            if (! ValidateInput())
            {
                return;
            }

            CalriLixConfiguration.SetValue("CommonSetting", "CC_ReadCommunity", readCommunity.Text);
            CalriLixConfiguration.SetValue("CommonSetting", "CC_WriteCommunity", writeCommunity.Text);
            CalriLixConfiguration.SetValue("CommonSetting", "CC_Timeout", timeout.Text);
            CalriLixConfiguration.SetValue("CommonSetting", "CC_Retries", retries.Text);
            CalriLixConfiguration.SetValue("CommonSetting", "CC_Delay", holdoff.Text);

            if (enable23mS.IsChecked == true)
                s |= UISwitch.UIS_23mS;
            if (enableAdvanced.IsChecked == true)
                s |= UISwitch.UIS_ADVANCED;
            if (enableConfig.IsChecked == true)
                s |= UISwitch.UIS_CONFIG;
            if (enableReport.IsChecked == true)
                s |= UISwitch.UIS_REPORT;
            if (enableSnmp.IsChecked == true)
                s |= UISwitch.UIS_SNMP;

            // Stored as the enum's ToString text, which InitDiscoOption reads back with
            // Enum.Parse.
            CalriLixConfiguration.SetValue("CommonSetting", "CC_Enable", s.ToString());

            window.Close();
        }

        protected void InitDiscoOption()
        {
            // These fallbacks apply when parsing fails: only UIS_CONFIG enabled, and a mask that
            // shows the config, report, advanced and SNMP boxes.
            UISwitch enabledSwitches = UISwitch.UIS_CONFIG;
            UISwitch switchMask = UISwitch.UIS_CONFIG | UISwitch.UIS_REPORT | UISwitch.UIS_ADVANCED | UISwitch.UIS_SNMP;
            string switchText = null;
            string defaultText = null;
            bool en;

            readCommunity.Text = CalriLixConfiguration.GetValue("CommonSetting", "CC_ReadCommunity", "Public");
            writeCommunity.Text = CalriLixConfiguration.GetValue("CommonSetting", "CC_WriteCommunity", "Private");
            timeout.Text = CalriLixConfiguration.GetValue("CommonSetting", "CC_Timeout", "5000");
            retries.Text = CalriLixConfiguration.GetValue("CommonSetting", "CC_Retries", "2");
            holdoff.Text = CalriLixConfiguration.GetValue("CommonSetting", "CC_Delay", "100");

            // A stored value that is absent reads as 0 for CC_Enable, meaning no switch enabled;
            // CC_UIMask falls back to the default mask's own text.
            defaultText = "0";
            switchText = CalriLixConfiguration.GetValue("CommonSetting", "CC_Enable", defaultText);
            // Both parses share one try block. A bad CC_Enable also skips the mask read and keeps
            // the default mask, while a bad CC_UIMask keeps the switches already parsed.
            try
            {
                enabledSwitches = (UISwitch)Enum.Parse(typeof(UISwitch), switchText);
                switchText = CalriLixConfiguration.GetValue("CommonSetting", "CC_UIMask", switchMask.ToString());
                switchMask = (UISwitch)Enum.Parse(typeof(UISwitch), switchText);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("CC_Enable or CC_UIMask format error! {0}", e.Message), "Error!");
            }
 
            en = CobraConfig.IsEnable(switchMask, UISwitch.UIS_23mS);
            // The 23 mS box is hidden, disabled and cleared whatever the mask says, so
            // SaveDiscoOption never sets UIS_23mS.
            enable23mS.Visibility = Visibility.Hidden;
            enable23mS.IsEnabled = false;
            enable23mS.IsChecked = false;

            en = CobraConfig.IsEnable(switchMask, UISwitch.UIS_ADVANCED);
            // Hidden, unlike Collapsed, keeps the layout space of switches the mask turns off;
            // their checked state is still loaded and saved.
            enableAdvanced.Visibility = en ? Visibility.Visible : Visibility.Hidden;
            enableAdvanced.IsChecked = CobraConfig.IsEnable(enabledSwitches, UISwitch.UIS_ADVANCED);

            en = CobraConfig.IsEnable(switchMask, UISwitch.UIS_CONFIG);
            enableConfig.Visibility = en ? Visibility.Visible : Visibility.Hidden;
            enableConfig.IsChecked = CobraConfig.IsEnable(enabledSwitches, UISwitch.UIS_CONFIG);

            en = CobraConfig.IsEnable(switchMask, UISwitch.UIS_REPORT);
            enableReport.Visibility = en ? Visibility.Visible : Visibility.Hidden;
            enableReport.IsChecked = CobraConfig.IsEnable(enabledSwitches, UISwitch.UIS_REPORT);
        
            en = CobraConfig.IsEnable(switchMask, UISwitch.UIS_SNMP);
            enableSnmp.Visibility = en ? Visibility.Visible : Visibility.Hidden;
            enableSnmp.IsChecked = CobraConfig.IsEnable(enabledSwitches, UISwitch.UIS_SNMP);
        }

        /// <summary>
        /// Warns and returns false at the first field that is not a non-negative whole number.
        /// </summary>
        private bool ValidateInput()
        {
            uint num = 0;

            if (!uint.TryParse(timeout.Text, out num))
            {
                MessageBox.Show("Timeout must be a number!", "Warning!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            else
            {
                // Timeout is rounded down to a multiple of 10 with a floor of 150; e.g. 1234
                // becomes 1230, and 99 becomes 90, then 150.
                num = num / 10 * 10;
                num = num < 150 ? 150 : num;
                timeout.Text = string.Format("{0}", num);
            }

            // Retries and holdoff are only checked, never rewritten.
            if (!uint.TryParse(retries.Text, out num))
            {
                MessageBox.Show("Retries must be a number!", "Warning!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            if (!uint.TryParse(holdoff.Text, out num))
            {
                MessageBox.Show("Holdoff must be a number!", "Warning!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        private Window window;
        private TextBox readCommunity;
        private TextBox writeCommunity;
        private TextBox timeout;
        private TextBox retries;
        private TextBox holdoff;
        private CheckBox enableConfig;
        private CheckBox enableAdvanced;
        private CheckBox enableReport;
        private CheckBox enableSnmp;
        private CheckBox enable23mS;
        private Button ok;
        private Button cancel;
    } 
}
