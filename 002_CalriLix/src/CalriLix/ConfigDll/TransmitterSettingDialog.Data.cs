using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class TransmitterSettingDialog
	{
		private unsafe int mpri_UpdateScreenTx() { throw new NotImplementedException(); }

		private unsafe int mpri_Validate() { throw new NotImplementedException(); }
	}
}
