using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class CalrilixManagementDialog
	{
		private unsafe void InitSnmp()
		{
			snmp = Module1.OpenCobraSnmp(config.IP, config);
		}

		/// <summary>
		/// Read afresh each time; empty when the device does not answer.
		/// </summary>
		private unsafe string GetMacAddress()
		{
			Module1.InvalidateValue(snmp, 17u, 0, 0u, 0u);
			return Module1.GetValueText(snmp, 17u, 0u, 0u) ?? "";
		}

		/// <summary>
		/// A value that cannot be read stays -1, so GetData takes it for an invalid bundle.
		/// </summary>
		private unsafe int GetTxBundle(int index)
		{
			long value = -1;
			Module1.GetValue(snmp, 2u, 0, (uint)index, 0u, &value);
			return (int)value;
		}

		private unsafe int GetTxStatus(int index)
		{
			long value = 0;
			Module1.GetValue(snmp, 7u, 0, (uint)index, 0u, &value);
			return (int)value;
		}

		private unsafe int GetRxBundle(int index)
		{
			long value = -1;
			Module1.GetValue(snmp, 10u, 0, (uint)index, 0u, &value);
			return (int)value;
		}

		private unsafe int GetRxStatus(int index)
		{
			long value = 0;
			Module1.GetValue(snmp, 12u, 0, (uint)index, 0u, &value);
			return (int)value;
		}

		/// <summary>
		/// The conductor status is one value for the device, so index is not used.
		/// </summary>
		private unsafe int GetConductorStatus(int index)
		{
			long value = 0;
			Module1.InvalidateValue(snmp, 18u, 0, 0u, 0u);
			Module1.GetValue(snmp, 18u, 0, 0u, 0u, &value);
			return (int)value;
		}
	}
}
