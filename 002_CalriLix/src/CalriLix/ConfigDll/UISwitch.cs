using System;

namespace CalriLix.ConfigDll
{
	/// <summary>
	/// The configuration screens' switches; each flag has a second name.
	/// </summary>
	[Flags]
	public enum UISwitch
	{
		EnableConfig = 1,
		EnableReport = 2,
		EnableAdvanced = 4,
		EnableSnmp = 8,
		Enable23ms = 16,
		UIS_CONFIG = EnableConfig,
		UIS_REPORT = EnableReport,
		UIS_ADVANCED = EnableAdvanced,
		UIS_SNMP = EnableSnmp,
		UIS_23mS = Enable23ms,
	}
}
