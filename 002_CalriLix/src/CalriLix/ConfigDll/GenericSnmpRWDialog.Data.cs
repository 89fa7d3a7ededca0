using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class GenericSnmpRWDialog
	{
		private void ResetVariableComboBox(int group) { throw new NotImplementedException(); }

		private void SelectVariable(int index) { throw new NotImplementedException(); }

		protected void OnGetButtonClick(object sender, RoutedEventArgs e) { throw new NotImplementedException(); }

		protected void OnPutButtonClick(object sender, RoutedEventArgs e) { throw new NotImplementedException(); }
	}
}
