/*
 * One list row: a transmitter or receiver channel with its bundle number, type, 1-based number and
 * status, which reports bundle changes through a delegate.
 */
using System;
using Microsoft.VisualC;
using System.Windows;
using Microsoft.CSharp;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CalriLix.ConfigDll
{
	internal class RxTx
	{
		public RxTx(int bundle, string type, int number, int status, OnBundleChangedHandler handler)
		{
			// Bundle is set while handler is still null, so building a row raises no change
			// notification.
			this.Bundle = bundle;
			this.Type = type;
			this.Number = number;
			this.Status = status;
			this.handler = handler;
		}

		public int Bundle
		{
			get
			{
				return this.bundle;
			}
			set
			{
				// Only a different value calls handler, so writing the same number again reports
				// nothing.
				if (value != this.bundle)
				{
					this.bundle = value;
					if (this.handler != null)
					{
						this.handler(this);
					}
				}
			}
		}

		public string Type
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

		public int Number
		{
			get
			{
				return this.o_Number;
			}
			set
			{
				this.o_Number = value;
			}
		}

		public int Status
		{
			get
			{
				return this.o_Status;
			}
			set
			{
				this.o_Status = value;
			}
		}

		private string o_Type;

		private int o_Number;

		private int o_Status;

		private OnBundleChangedHandler handler;

		private int bundle;
	}
}
