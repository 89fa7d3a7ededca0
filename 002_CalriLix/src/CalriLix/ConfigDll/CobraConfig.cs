/*
 * Holds the connection and UI settings for one device session and launches the dialogs that use
 * them. RunConfig opens the management dialog only for an IP that is set, not empty and not
 * 0.0.0.0. RunReport opens the report dialog without that check, and both turn any exception into
 * a message box. IsEnable is the bit test the management dialog applies to Switches.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalriLix.ConfigDll
{
    public class CobraConfig
    {

        /// <summary>
        /// The folder the XAML files are loaded from: the app domain's base directory unless the
        /// caller points it elsewhere (the monitor sets its res folder).
        /// </summary>
        public static string Path = AppDomain.CurrentDomain.BaseDirectory;

		public CobraConfig()
		{
			deviceIPs = new List<string>();
			selectedDeviceIPs = new List<string>();
			IP = "0.0.0.0";
			Mac = "";
			Timeout = 3000;
			Retries = 2;
			Delay = 10;
			Type = 1;
			// By default Advanced, Report and Config are on, while Snmp and 23ms stay off;
			// SwitchMask covers all five switches.
			Switches = UISwitch.EnableAdvanced | UISwitch.EnableReport | UISwitch.EnableConfig;
			SwitchMask = (UISwitch.Enable23ms | UISwitch.EnableSnmp | UISwitch.EnableAdvanced | UISwitch.EnableReport | UISwitch.EnableConfig);
			ReadCommunity = "Public";
			WriteCommunity = "Private";
		}

        public void RunConfig(Window owner)
        {
            if (this.IP != null && this.IP != "0.0.0.0" && this.IP != "") {
                try
                {
                    CalrilixManagementDialog dialog = new CalrilixManagementDialog(this);
                    dialog.ShowDialog(owner);
                }
                catch (Exception ex)
                {
                    // Errors from the dialog, including a missing XAML file or a failure in its
                    // constructor, end as a message box instead of reaching the caller.
                    MessageBox.Show(ex.Message, "Error!");
		        }
            }
        }

        /// <summary>
        /// No IP check here, unlike RunConfig; the report dialog gets the whole config.
        /// </summary>
        public void RunReport(Window owner)
		{
			try
			{
				ReportAllDialog reportAllDialog = new ReportAllDialog(this);
				reportAllDialog.ShowDialog(owner);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error!");
			}
		}

		public List<string> deviceIPs
		{
			get
			{
				return this.o_deviceIPs;
			}
			set
			{
				this.o_deviceIPs = value;
			}
		}

		public List<string> selectedDeviceIPs
		{
			get
			{
				return this.o_selectedDeviceIPs;
			}
			set
			{
				this.o_selectedDeviceIPs = value;
			}
		}

		public string IP
		{
			get
			{
				return this.o_IP;
			}
			set
			{
				this.o_IP = value;
			}
		}

		public string Mac
		{
			get
			{
				return this.o_Mac;
			}
			set
			{
				this.o_Mac = value;
			}
		}

		public string WriteCommunity
		{
			get
			{
				return this.o_WriteCommunity;
			}
			set
			{
				this.o_WriteCommunity = value;
			}
		}

		public string ReadCommunity
		{
			get
			{
				return this.o_ReadCommunity;
			}
			set
			{
				this.o_ReadCommunity = value;
			}
		}

		public int Timeout
		{
			get
			{
				return this.o_Timeout;
			}
			set
			{
				this.o_Timeout = value;
			}
		}

		public int Retries
		{
			get
			{
				return this.o_Retries;
			}
			set
			{
				this.o_Retries = value;
			}
		}

		public int Delay
		{
			get
			{
				return this.o_Delay;
			}
			set
			{
				this.o_Delay = value;
			}
		}

		public int Type
		{
			get
			{
				return this.o_Type;
			}
			set
			{
				this.o_Type = value;
			}
		}

		public UISwitch Switches
		{
			get
			{
				return this.o_Switches;
			}
			set
			{
				this.o_Switches = value;
			}
		}

		public UISwitch SwitchMask
		{
			get
			{
				return this.o_SwitchMask;
			}
			set
			{
				this.o_SwitchMask = value;
			}
		}

		/// <summary>
		/// Marshals the result as a one-byte boolean for native callers.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsEnable(UISwitch container, UISwitch member)
		{
			// True only when every bit of member is set. Example: with container Advanced|Report,
			// member Advanced gives true and member Advanced|Config gives false. A member with no
			// bits always gives true.
			return (container & member) == member;
		}

		private List<string> o_deviceIPs;

		private List<string> o_selectedDeviceIPs;

		private string o_IP;

		private string o_Mac;

		private string o_WriteCommunity;

		private string o_ReadCommunity;

		private int o_Timeout;

		private int o_Retries;

		private int o_Delay;

		private int o_Type;

		private UISwitch o_Switches;

		private UISwitch o_SwitchMask;
    }
}
