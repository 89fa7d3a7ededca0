/*
 * Fills a receiver's screen from the device value table: the mode rate, bundle and status once,
 * then the sub map and sub format of each shown channel.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace CalriLix.ConfigDll
{
    partial class ReceiverSettingDialog
    {
        // Read the receiver into the controls; channels past the bundle's count are hidden
        private unsafe int mpri_UpdateScreenRx()
        {
            int error;
            long value;
            long status;
            long modeRate;
            uint i;

            // The mode rate may come from the cache, while bundle and status are invalidated first
            // so they are read from the device each time.
            error = Module1.GetValue(snmp, 13, 0, 0, 0, &modeRate);
            if (error != 0) return error;
            Module1.InvalidateValue(snmp, 10, 0, (uint)rxIndex, 0);
            error = Module1.GetValue(snmp, 10, 0, (uint)rxIndex, 0, &value);
            if (error != 0) return error;
            bundle.Text = value.ToString();
            Module1.InvalidateValue(snmp, 12, 0, (uint)rxIndex, 0);
            error = Module1.GetValue(snmp, 12, 0, (uint)rxIndex, 0, &status);
            if (error != 0) return error;

            // With mpri_uiChPerBundle at 4, channels 0 to 3 are shown and read, and channels 4 to
            // 7 are hidden with their controls left as they were.
            for (i = 0; i < 8; i++)
            {
                Visibility shown = (i < mpri_uiChPerBundle) ? Visibility.Visible : Visibility.Hidden;
                rxSubMap[i].Visibility = shown;
                rxSubFormat[i].Visibility = shown;
                rxStatus[i].Visibility = shown;
                if (i >= mpri_uiChPerBundle) continue;

                error = Module1.GetValue(snmp, 8, 0, (uint)rxIndex, i, &value);
                // Any failing read returns its error at once, so later channels keep their old
                // text.
                if (error != 0) return error;
                rxSubMap[i].Text = value.ToString();
                error = Module1.GetValue(snmp, 9, 0, (uint)rxIndex, i, &value);
                if (error != 0) return error;
                rxSubFormat[i].Text = Module1.SubFormatText(null, (int)modeRate, (int)value, mpri_SubFormatSize);
                // Bit i of the receiver status is channel i's
                rxStatus[i].Fill = (((status >> (int)i) & 1) != 0) ? Brushes.LimeGreen : Brushes.Red;
            }
            return 0;
        }
    }
}
