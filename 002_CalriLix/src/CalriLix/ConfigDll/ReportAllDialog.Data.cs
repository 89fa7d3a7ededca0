using System;
using System.Windows;

namespace CalriLix.ConfigDll
{
	internal partial class ReportAllDialog
	{
		private void WriteAllReport() { throw new NotImplementedException(); }
	}
}
