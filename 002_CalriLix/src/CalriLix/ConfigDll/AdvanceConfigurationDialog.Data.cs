using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class AdvanceConfigurationDialog
	{
		public unsafe AdvanceConfigurationDialog(CCobraSNMP* snmp, bool enable23ms) { throw new NotImplementedException(); }

		private void InitDialog() { throw new NotImplementedException(); }

		private unsafe int mpri_UpdateScreenAll() { throw new NotImplementedException(); }

		private unsafe int mpri_Validate() { throw new NotImplementedException(); }

		private unsafe int mpri_FlushData() { throw new NotImplementedException(); }
	}
}
