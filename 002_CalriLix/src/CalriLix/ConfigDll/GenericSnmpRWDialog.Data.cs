/*
 * Lets the user pick a listed SNMP variable, form its OID and get or set it as text, going
 * straight to the device handle rather than through the cached value table. The combo box index of
 * a variable equals its row index in Module1.SnmpVariable for the chosen group.
 */
using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
    partial class GenericSnmpRWDialog
    {
        // List the variables of the group
        private void ResetVariableComboBox(int group)
        {
            string[] row;
            variable.Items.Clear();
            // Rows are read until SnmpVariable returns null, and row[1] is the name listed.
            for (int i = 0; (row = Module1.SnmpVariable(group, i)) != null; i++)
            {
                variable.Items.Add(row[1]);
            }
        }

        // Show the variable's OID template, syntax and access
        private void SelectVariable(int index)
        {
            string[] row = Module1.SnmpVariable(group.SelectedIndex, index);
            if (row == null) return;
            oid.Text = row[2];
            // A syntax number missing from SnmpSyntaxes gives -1, which leaves no type selected,
            // so Get and Put then do nothing.
            type.SelectedIndex = Array.IndexOf(Module1.SnmpSyntaxes, int.Parse(row[3]));
            ro.IsChecked = row[4] == "ro";
        }

        // Read the OID with the chosen syntax
        protected unsafe void OnGetButtonClick(object sender, RoutedEventArgs e)
        {
            string text;
            int error;
            // Nothing is read unless a type is chosen and FormOid returns true, and on an error
            // the value box keeps its old text.
            if (type.SelectedIndex < 0 || !FormOid()) return;
            error = Module1.SnmpGetText(snmp->handle, oid.Text, Module1.SnmpSyntaxes[type.SelectedIndex], out text);
            if (error != 0)
            {
                MessageBox.Show("Could Not Get Value; Error " + error, "Error!");
                return;
            }
            value.Text = text;
        }

        // Write the value to the OID with the chosen syntax, unless the variable is read only
        protected unsafe void OnPutButtonClick(object sender, RoutedEventArgs e)
        {
            int error;
            if (ro.IsChecked == true)
            {
                MessageBox.Show("Read Only Variable!", "Error!");
                return;
            }
            if (type.SelectedIndex < 0 || !FormOid()) return;
            error = Module1.SnmpSetText(snmp->handle, oid.Text, Module1.SnmpSyntaxes[type.SelectedIndex], value.Text);
            if (error != 0)
            {
                MessageBox.Show("Could Not Put Value; Error " + error, "Error!");
            }
        }
    }
}
