/*
 * Provides a WPF dialog for reading and writing single SNMP values through a CCobraSNMP pointer,
 * with its layout loaded from GenericSnmpRW.xaml at run time. The constructor stores the pointer
 * and looks up the named controls. ShowDialog selects the first group and variable, then opens the
 * window modally. The handlers send button clicks and combo box changes to SelectVariable,
 * ResetVariableComboBox and FormOid, and FormOid fills the X and Y placeholders of the OID text
 * from the IX and IY boxes.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CalriLix.ConfigDll
{
    partial class GenericSnmpRWDialog
    {
        private Window window;                  // Window itself;
        private ComboBox type;
        private CheckBox ro;
        private TextBox ix;
        private TextBox iy;
        private TextBox oid;
        private TextBox value;
        private ComboBox group;
        private ComboBox variable;
        private Button formOid;
        private Button resetOid;
        private Button put;
        private Button get;
        private Button ok;
        /// <summary>
        /// Native SNMP state supplied by the caller; this part of the dialog only stores the
        /// pointer.
        /// </summary>
        private unsafe CCobraSNMP* snmp;

        // Constructor
        public unsafe GenericSnmpRWDialog(CCobraSNMP* snmp)
        {
            this.snmp = snmp;
            InitComponent();
        }

        // Process messageto show, but wait until dialog id done to return to caller
        public void ShowDialog(Window owner) 
        {
            // The variable list is rebuilt for group 0 before its first entry is selected, so
            // index 0 refers to an item of that group when the window opens.
            group.SelectedIndex = 0;
            ResetVariableComboBox(0);
            variable.SelectedIndex = 0;
            window.Owner = owner;
            window.ShowDialog();
        }

        // Initialize the Window and get control handles
        protected virtual void InitComponent() 
        {
            // The layout is read from disk on each construction. Each FindName below must match a
            // name in that XAML, or the field stays null and wiring its handler throws.
            FileStream stream = File.OpenRead(CobraConfig.Path + "GenericSnmpRW.xaml");
            window = (Window)XamlReader.Load(stream);
            stream.Close();
            type = (ComboBox)window.FindName("Type");
            ro = (CheckBox)window.FindName("RO");
            ix = (TextBox)window.FindName("IX");
            iy = (TextBox)window.FindName("IY");
            oid = (TextBox)window.FindName("OID");
            value = (TextBox)window.FindName("Value");
            group = (ComboBox)window.FindName("Group");
            variable = (ComboBox)window.FindName("Variable");
            formOid = (Button)window.FindName("FormOid");
            resetOid = (Button)window.FindName("ResetOid");
            put = (Button)window.FindName("Put");
            get = (Button)window.FindName("Get");
            ok = (Button)window.FindName("OK");

            formOid.Click += new RoutedEventHandler(OnFormOidButtonClick);
            resetOid.Click += new RoutedEventHandler(OnResetOidButtonClick);
            get.Click += new RoutedEventHandler(OnGetButtonClick);
            put.Click += new RoutedEventHandler(OnPutButtonClick);
            ok.Click += new RoutedEventHandler(OnOKButtonClick);
            group.SelectionChanged += new SelectionChangedEventHandler(OnGroupSelectionChange);
            variable.SelectionChanged += new SelectionChangedEventHandler(OnVariableSelectionChange);
        }

        protected void OnFormOidButtonClick(Object sender, RoutedEventArgs e)
        {
            FormOid();
        }

        protected void OnResetOidButtonClick(Object sender, RoutedEventArgs e)
        {
            // Reset runs the same SelectVariable step as picking a variable, passing the current
            // selection.
            SelectVariable(variable.SelectedIndex);
        }

        protected void OnOKButtonClick(Object sender, RoutedEventArgs e)
        {
            window.Close();
        }

        protected void OnGroupSelectionChange(Object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 while no item is selected, so that change is ignored.
            if (group.SelectedIndex != -1)
            {
                ResetVariableComboBox(group.SelectedIndex);
            }
        }

        protected void OnVariableSelectionChange(Object sender, SelectionChangedEventArgs e)
        {
            if (variable.SelectedIndex != -1)
            {
                SelectVariable(variable.SelectedIndex);
            }
        }

        /// <summary>
        /// Returns true when the OID needed no substitution or each needed one succeeded; the OID
        /// box changes only in that case.
        /// </summary>
        private bool FormOid()
        {
            int parsedValue;
            string oidText;
            string ixText;
            string iyText;
            byte no_error = 1;

            oidText = oid.Text;
            // Each 'X' is replaced with the trimmed IX text, which must be 1 to 7 characters and
            // parse as an Int32. For example, "1.3.6.X.Y" with IX "5" and IY "12" becomes
            // "1.3.6.5.12".
            if (oidText.IndexOf('X') != -1)
            {
                ixText = ix.Text.Trim();
                if (ixText.Length < 8 && ixText.Length > 0 &&
                    Int32.TryParse(ixText, out parsedValue))
                {
                    oidText = oidText.Replace("X", ixText);
                }
                else
                {
                    MessageBox.Show("Invalid Data Format!", "Error!");
                    no_error = 0;
                }
            }
            // Y is looked for in the already substituted text and is checked even after X failed,
            // so two bad indexes give two message boxes.
            if (oidText.IndexOf('Y') != -1)
            {
                iyText = iy.Text.Trim();
                if (iyText.Length < 8 && iyText.Length > 0 &&
                    Int32.TryParse(iyText, out parsedValue))
                {
                    oidText = oidText.Replace("Y", iyText);
                }
                else
                {
                    MessageBox.Show("Invalid Data Format!", "Error!");
                    no_error = 0;
                }
            }
            // On any error the box keeps its old text, so a half-substituted OID is not shown.
            if (no_error == 1)
            {
                oid.Text = oidText;
            }
            return no_error != 0;
        }
    }
}
