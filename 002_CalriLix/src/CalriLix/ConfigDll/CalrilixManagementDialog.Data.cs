using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class CalrilixManagementDialog
	{
		private unsafe void InitSnmp() { throw new NotImplementedException(); }

		private unsafe string GetMacAddress() { throw new NotImplementedException(); }

		private unsafe int GetTxBundle(int index) { throw new NotImplementedException(); }

		private unsafe int GetTxStatus(int index) { throw new NotImplementedException(); }

		private unsafe int GetRxBundle(int index) { throw new NotImplementedException(); }

		private unsafe int GetRxStatus(int index) { throw new NotImplementedException(); }

		private unsafe int GetConductorStatus(int index) { throw new NotImplementedException(); }
	}
}
