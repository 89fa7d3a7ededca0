using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class ReceiverSettingDialog
	{
		private unsafe int mpri_UpdateScreenRx() { throw new NotImplementedException(); }
	}
}
