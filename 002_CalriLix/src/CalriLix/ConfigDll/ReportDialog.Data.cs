using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class ReportDialog
	{
		private void InitDialog() { throw new NotImplementedException(); }

		protected void OnWriteButtonClick(object sender, RoutedEventArgs e) { throw new NotImplementedException(); }
	}
}
