/*
 * Reads a transmitter's settings from the device value table into the controls, then checks them
 * and stores them back. mpri_UpdateScreenTx sets mpri_uiModeRate, which mpri_Validate uses to turn
 * a chosen sub format back into a value. It also fills the combo boxes whose indices mpri_Validate
 * stores. WriteTxChannels sends the same keys that are stored here: ids 3, 4 and 5, and each
 * channel's 0 and 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CalriLix.ConfigDll
{
    partial class TransmitterSettingDialog
    {
        // Read the transmitter into the controls; channels past the bundle's count are hidden
        private unsafe int mpri_UpdateScreenTx()
        {
            int error;
            long value;
            long status;
            uint i;
            // boxes[i] shows the value of ids[i]: the sub count, the unicast mode and the maximum
            // unicast.
            ComboBox[] boxes = { subCount, uniCastMode, maxUniCast };
            uint[] ids = { 3, 4, 5 };

            error = Module1.GetValue(snmp, 13, 0, 0, 0, &value);
            if (error != 0) return error;
            mpri_uiModeRate = (uint)value;
            // Bundle and status are invalidated so they come from the device, while the other
            // values may come from the cache.
            Module1.InvalidateValue(snmp, 2, 0, (uint)txIndex, 0);
            error = Module1.GetValue(snmp, 2, 0, (uint)txIndex, 0, &value);
            if (error != 0) return error;
            bundle.Text = value.ToString();

            for (i = 0; i < ids.Length; i++)
            {
                long min, max;
                Module1.ScreenRange(ids[i], out min, out max);
                // Each box is filled only once, with min to max, so the item index is the value
                // minus min. With min 1 and value 3 the index is 2, and a value outside the range
                // selects nothing.
                if (boxes[i].Items.Count == 0)
                    for (long n = min; n <= max; n++)
                        boxes[i].Items.Add(n.ToString());
                error = Module1.GetValue(snmp, ids[i], 0, (uint)txIndex, 0, &value);
                if (error != 0) return error;
                boxes[i].SelectedIndex = (value >= min && value <= max) ? (int)(value - min) : -1;
            }

            Module1.InvalidateValue(snmp, 7, 0, (uint)txIndex, 0);
            error = Module1.GetValue(snmp, 7, 0, (uint)txIndex, 0, &status);
            if (error != 0) return error;

            for (i = 0; i < 8; i++)
            {
                Visibility shown = (i < mpri_uiChPerBundle) ? Visibility.Visible : Visibility.Hidden;
                txSubMap[i].Visibility = shown;
                txSubFormat[i].Visibility = shown;
                txStatus[i].Visibility = shown;
                if (i >= mpri_uiChPerBundle) continue;

                // The sub-format list is rebuilt only when its length differs from
                // mpri_SubFormatSize.
                if (txSubFormat[i].Items.Count != mpri_SubFormatSize)
                {
                    txSubFormat[i].Items.Clear();
                    for (int n = 0; n < mpri_SubFormatSize; n++)
                        txSubFormat[i].Items.Add(Module1.SubFormatName(n));
                }
                error = Module1.GetValue(snmp, 0, 0, (uint)txIndex, i, &value);
                if (error != 0) return error;
                txSubMap[i].Text = value.ToString();
                error = Module1.GetValue(snmp, 1, 0, (uint)txIndex, i, &value);
                if (error != 0) return error;
                // SubFormatChoice turns the stored value, read under the current mode rate, into a
                // list index.
                txSubFormat[i].SelectedIndex = Module1.SubFormatChoice(null, (int)mpri_uiModeRate, (int)value, mpri_SubFormatSize);
                // Bit i of the transmitter status is channel i's
                txStatus[i].Fill = (((status >> (int)i) & 1) != 0) ? Brushes.LimeGreen : Brushes.Red;
            }
            return 0;
        }

        // Check the controls and store their values in the table; 1 after showing the first fault
        private unsafe int mpri_Validate()
        {
            long userData;
            uint i;
            int choice;
            ComboBox[] boxes = { subCount, uniCastMode, maxUniCast };
            uint[] ids = { 3, 4, 5 };

            // The bundle is stored as soon as it passes, before the other controls are checked.
            if (Module1.CheckScreenValue(2, bundle.Text, out userData) != 0)
            {
                MessageBox.Show("Invalid Bundle Number", "Value Error");
                return 1;
            }
            Module1.SetValue(snmp, 2, userData, (uint)this.txIndex, 0);

            for (i = 0; i < ids.Length; i++)
            {
                long min, max;
                Module1.ScreenRange(ids[i], out min, out max);
                if (boxes[i].SelectedIndex < 0)
                {
                    MessageBox.Show("Invalid Value : " + boxes[i].Name, "Value Error");
                    return 1;
                }
                // Storing min plus the index undoes the mapping made on screen: index 2 with min 1
                // stores 3.
                Module1.SetValue(snmp, ids[i], min + boxes[i].SelectedIndex, (uint)this.txIndex, 0);
            }

            // Only the shown channels are checked and stored, and channel numbers in the messages
            // count from 1.
            for (i = 0; i < this.mpri_uiChPerBundle; i++)
            {
                choice = txSubFormat[i].SelectedIndex;
                if (Module1.CheckScreenValue(0, txSubMap[i].Text, out userData) != 0)
                {
                    MessageBox.Show("Invalid Value : SubMap, Channel " + (i + 1), "Value Error");
                    return 1;
                }
                if (choice < 0)
                {
                    MessageBox.Show("Invalid Value : SubFormat, Channel " + (i + 1), "Value Error");
                    return 1;
                }
                Module1.SetValue(snmp, 0, userData, (uint)this.txIndex, i);
                // SubFormatWord turns the list choice into a format word, and SubFormatValue gives
                // the value to store for it under the mode rate read at the last screen update.
                Module1.SetValue(snmp, 1, Module1.SubFormatValue(null, (int)mpri_uiModeRate, Module1.SubFormatWord(choice)), (uint)this.txIndex, i);
            }
            return 0;
        }
    }
}
