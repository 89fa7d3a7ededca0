/*
 * Shows and edits a device's advanced settings through the value table behind snmp. InitDialog
 * reads the hardware type, which decides which controls may change, and fills the mode rate list.
 * mpri_Validate only stores the writable values in the table. mpri_FlushData then sends them, so
 * the values it sends are the ones mpri_Validate stored.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CalriLix.ConfigDll
{
	internal partial class AdvanceConfigurationDialog
	{
		public unsafe AdvanceConfigurationDialog(CCobraSNMP* snmp, bool enable23ms)
		{
			this.snmp = snmp;
			this.enable23ms = enable23ms;
			// The sub-format size is 21 when the 23 ms option is on, and 18 otherwise.
			mpri_SubFormatSize = enable23ms ? 21 : 18;
			InitComponent();
			// Position i of this array pairs with position i of mpri_BoxIds, so a box added here
			// needs its id at the same place.
			mpri_Boxes = new TextBox[] { name, location, contact, conductorPriority, serialFormat, serialBaud, serialPPeriod, serialRxMAC, serialTxMAC, procMode, tagEnable, hmiMode, freeCycles, netMask };
		}

		/// <summary>
		/// The value id of each box of mpri_Boxes, in the same order.
		/// </summary>
		private static readonly uint[] mpri_BoxIds = { 45u, 44u, 50u, 20u, 32u, 33u, 34u, 35u, 36u, 40u, 41u, 42u, 43u, 48u };

		private TextBox[] mpri_Boxes;

		/// <summary>
		/// The hardware type sets what may be changed; a type that cannot be read, as type 0,
		/// leaves the mode rate fixed.
		/// </summary>
		private unsafe bool InitDialog()
		{
			long value = 0;
			window.Title = "Advanced Configuration";
			// Forgetting the cached type makes the next read ask the device instead of reusing an
			// earlier answer.
			Module1.InvalidateValue(snmp, 19u, 0, 0u, 0u);
			Module1.GetValue(snmp, 19u, 0, 0u, 0u, &value);
			Module1.HardwareLimits((int)value, out mpri_iIFType, out mpri_ModeRateSize, out mpri_ModeRateWriteable, out mpri_ProcModeWriteable, out mpri_TagEnableWriteable);
			modeRateControl.Items.Clear();
			// Only the first mpri_ModeRateSize rates are listed, so a list index is also an index
			// into ModeRates, which is how mpri_FlushData uses it.
			for (int i = 0; i < mpri_ModeRateSize; i++)
			{
				modeRateControl.Items.Add(Module1.ModeRates[i].ToString());
			}
			modeRateControl.IsEnabled = mpri_ModeRateWriteable != 0;
			procMode.IsReadOnly = mpri_ProcModeWriteable == 0;
			tagEnable.IsReadOnly = mpri_TagEnableWriteable == 0;
			freeCycles.IsReadOnly = true;
			if (mpri_UpdateScreen() != 0)
			{
				window.Close();
				return false;
			}
			return true;
		}

		private unsafe int mpri_UpdateScreenAll()
		{
			long value;
			int result;
			string text;
			// Flag 0 takes persistence and mode rate from the cache when they are held there, and
			// the first failing read ends the update with its error.
			result = Module1.GetValue(snmp, 15u, 0, 0u, 0u, &value);
			if (result != 0)
			{
				return result;
			}
			persistence.IsChecked = value != 0;
			result = Module1.GetValue(snmp, 13u, 0, 0u, 0u, &value);
			if (result != 0)
			{
				return result;
			}
			modeRateControl.SelectedIndex = Module1.ModeRateChoice(value, mpri_ModeRateSize);
			for (int i = 0; i < mpri_Boxes.Length; i++)
			{
				// A null text counts as a failed read and stops the update with 1, leaving the
				// later boxes as they were.
				text = Module1.GetValueText(snmp, mpri_BoxIds[i], 0u, 0u);
				if (text == null)
				{
					return 1;
				}
				mpri_Boxes[i].Text = text;
			}
			return 0;
		}

		/// <summary>
		/// Stores every value the user may change in the table; the read-only boxes are skipped.
		/// </summary>
		private unsafe int mpri_Validate()
		{
			long value;
			for (int i = 0; i < mpri_Boxes.Length; i++)
			{
				if (mpri_Boxes[i].IsReadOnly)
				{
					continue;
				}
				if (Module1.CheckScreenValue(mpri_BoxIds[i], mpri_Boxes[i].Text, out value) != 0)
				{
					MessageBox.Show("Invalid Value : " + mpri_Boxes[i].Name, "Value Error");
					return 1;
				}
				if (Module1.IsScreenText(mpri_BoxIds[i]))
				{
					Module1.SetValueText(snmp, mpri_BoxIds[i], mpri_Boxes[i].Text, 0u, 0u);
				}
				else
				{
					Module1.SetValue(snmp, mpri_BoxIds[i], value, 0u, 0u);
				}
			}
			if (modeRateControl.SelectedIndex < 0)
			{
				MessageBox.Show("Invalid Value : Mode Rate", "Value Error");
				return 1;
			}
			// Persistence is stored as 1 or 0 here, while the mode rate is not stored at all but
			// written directly by mpri_FlushData.
			Module1.SetValue(snmp, 15u, persistence.IsChecked == true ? 1 : 0, 0u, 0u);
			return 0;
		}

		/// <summary>
		/// Writes the stored values, then the mode rate, which rewrites every transmitter channel's
		/// sub format when it changed.
		/// </summary>
		private unsafe int mpri_FlushData()
		{
			int result;
			while (true)
			{
				// The loop stops at the first error, and because a failed value stays stored, a
				// retry sends every value again.
				result = Module1.WriteValue(snmp, 15u, 0, 0u, 0u);
				for (int i = 0; result == 0 && i < mpri_Boxes.Length; i++)
				{
					if (!mpri_Boxes[i].IsReadOnly)
					{
						result = Module1.WriteValue(snmp, mpri_BoxIds[i], 0, 0u, 0u);
					}
				}
				if (result == 0 && mpri_ModeRateWriteable != 0)
				{
					result = Module1.WriteModeRate(null, snmp, Module1.ModeRates[modeRateControl.SelectedIndex]);
				}
				if (result == 0)
				{
					break;
				}
				if (MessageBox.Show("Could Not Write All Variables\n\n                    Retry ?", "Error", MessageBoxButton.YesNo) == MessageBoxResult.No)
				{
					break;
				}
			}
			return result;
		}
	}
}
