internal class Module1{
/// <summary>
/// Main Entry Point for the new Cobramon App.
/// </summary>
[System.STAThread()]
internal static int Main(string[] args)
{
	try
	{
		// Run blocks until the application exits, so any exception that escapes it ends up in the
		// handler below.
		CalriLix.Cobramon.CobramonApp.GetApp().Run();
		// Handles the top level exceptions.
	}
	catch (System.Exception e)
	{
		// Only the message text is shown; the exception's type and stack are not displayed.
		System.Windows.MessageBox.Show(e.Message, "Error!");
	}	

	return 0;
}

}


namespace CalriLix.Cobramon
{
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Diagnostics;
using System.Text;
/// <summary>
/// Class to display the about message
/// </summary>
internal class AboutDialog
{
	/// <summary>
	/// window reference
	/// </summary>
	private Window window;
	/// <summary>
	/// version label
	/// </summary>
	private Label versionInfo;
	/// <summary>
	/// ok button
	/// </summary>
	private Button ok;
	/// <summary>
	/// constructor
	/// </summary>
	public AboutDialog()
	{
		this.InitComponent();
	}
	
	/// <summary>
	/// Show the about dialog
	/// </summary>
	public void ShowDialog(Window owner)
	{
		// The version text is rebuilt on every call, before the window is shown.
		this.SetVersionInfo();
		window.Owner = owner;
		// This blocks until OK closes the window. The window is built once in the constructor, and
		// a closed WPF window cannot be shown again, so each AboutDialog instance serves one
		// showing.
		window.ShowDialog();
	}
	
	/// <summary>
	/// cancel the dialog when clicked ok
	/// </summary>
	public void OnOK(object sender, RoutedEventArgs e)
	{
		window.Close();
	}
	
	/// <summary>
	/// create the sub-components in the window
	/// </summary>
	protected virtual void InitComponent()
	{
		FileStream fileStream = null;
		string resourcePath = null;
		// GetApp() runs first so the application object exists before its static ResourcePath is
		// read.
		CobramonApp.GetApp();
		resourcePath = CobramonApp.ResourcePath;
		// ResourcePath is joined to the file name with no separator, so it must already end with a
		// directory separator.
		fileStream = File.OpenRead(resourcePath + "AboutDialog.xaml");
		this.window = ((Window)(XamlReader.Load(fileStream)));
		fileStream.Close();
		// These names must match the x:Name values in AboutDialog.xaml. A missing name yields
		// null, and the Click hookup below then throws.
		this.versionInfo = ((Label)(this.window.FindName("VersionInfo")));
		this.ok = ((Button)(this.window.FindName("OK")));
		this.ok.Click += new RoutedEventHandler(this.OnOK);
	}
	
	/// <summary>
	/// get the version details
	/// </summary>
	protected void SetVersionInfo()
	{
		StringBuilder builder;
		FileVersionInfo calriLixDLLVersionInfo;
		string dllFileName;
		calriLixDLLVersionInfo = null;
		builder = null;
		// This is the file of the assembly that contains AboutDialog, which may differ from the
		// entry executable.
		dllFileName = this.GetType().Assembly.Location;                   // get the file name with full path
		calriLixDLLVersionInfo = FileVersionInfo.GetVersionInfo(dllFileName);
		builder = new StringBuilder();
		
		// When FileName is null the label gets an empty string.
		if (calriLixDLLVersionInfo.FileName != null)
		{
			builder.Append(calriLixDLLVersionInfo.ProductName);				// Product name
			builder.Append(" Version ");
			// With product parts 2, 1 and 5 this gives "Version 2.1.5"; the private part is left
			// out.
			builder.Append(calriLixDLLVersionInfo.ProductMajorPart.ToString());// Version
			builder.Append("." + calriLixDLLVersionInfo.ProductMinorPart.ToString());
			builder.Append("." + calriLixDLLVersionInfo.ProductBuildPart.ToString());
			builder.Append("\r\n");
			builder.Append(calriLixDLLVersionInfo.LegalCopyright);			// copyright information
			builder.Append("\r\n");
			builder.Append(calriLixDLLVersionInfo.Comments);
			builder.Append("\r\n");
			builder.Append("Built on Aug  2 2010 at 18:02:00");
			builder.Append("\r\n");
			builder.Append("\r\n");
			builder.Append("Please refer to the PDF manual installed");
			builder.Append("\r\n");
			builder.Append("with this program for usage instructions.");
		}

		this.versionInfo.Content = builder.ToString();
	}
}
}


namespace CalriLix.Cobramon{
using System.IO;
using System.Configuration;
using System.Reflection;

/// <summary>
/// A Section's InnerXml Element.
/// Specifes the Key Value Pair.
/// </summary>
public class CalriLixElement:ConfigurationElement
{
	/// <summary>
	/// Constructor, requesting 'key'/'value' pair.
	/// </summary>
	public CalriLixElement(string key,string value)
	{
		// Key and value are both required properties, so this constructor fills them through the
		// indexer.
		this["key"]=key;
		this["value"]=value;
	}

	/// <summary>
	/// Default Constructor
	/// </summary>
	public CalriLixElement()
	{			
	}

	/// <summary>
	/// 'AutoAssign'.
	/// </summary>
	[ConfigurationProperty("autoAssign",
	     IsRequired=false)]
	public string AutoAssign
	{
		get
		{
			return (string)this["autoAssign"];
		}
		set
		{
			this["autoAssign"]=value;
		}
	}

	/// <summary>
	/// 'IPDefaultEnd'.
	/// </summary>
	[ConfigurationProperty("ipDefaultEnd",
	     IsRequired=false)]
	public string IPDefaultEnd
	{
		get
		{
			return (string)this["ipDefaultEnd"];
		}
		set
		{
			this["ipDefaultEnd"]=value;
		}
	}


	/// <summary>
	/// 'IPDefaultStart'.
	/// </summary>
	[ConfigurationProperty("ipDefaultStart",
	     IsRequired=false)]
	public string IPDefaultStart
	{
		get
		{
			return (string)this["ipDefaultStart"];
		}
		set
		{
			this["ipDefaultStart"]=value;
		}
	}

	/// <summary>
	/// 'type'.
	/// </summary>
	[ConfigurationProperty("type",
	     IsRequired=false)]
	public string Type
	{
		get
		{
			return (string)this["type"];
		}
		set
		{
			this["type"]=value;
		}
	}
    
	
	/// <summary>
	/// 'value'.
	/// </summary>
	[ConfigurationProperty("value", 
	     IsRequired = true)]	
	public string Value
	{
		get
		{
			return (string)this["value"];
		}
		set
		{
			this["value"]= value;
		}
	}

	/// <summary>
	/// 'key'.
	/// </summary>
	[ConfigurationProperty("key", 
	     IsRequired = true)]	
	public string Key
	{
		get
		{
			return (string)this["key"];
		}
		set
		{
			this["key"] = value;
		}
	}
}

/// <summary>
/// Summary description for CalriLixSection.
/// </summary>
public class CalriLixSection:ConfigurationSection
{
	/// <summary>
	/// Default Constructor.
	/// </summary>
	public CalriLixSection()
	{
	}

	/// <summary>
	/// Get the settings info by section.
	/// </summary>
	public CalriLixElementCollection GetSection(string section)
	{            
		// The "as" cast yields null when the named property is not a CalriLixElementCollection.
		CalriLixElementCollection collection=base[section] as CalriLixElementCollection;
		return collection;
	}
	
	
	/// <summary>
	/// 'PACNDisco'.
	/// </summary>
	[ConfigurationProperty("PACNDisco")]
	public CalriLixElementCollection PACNDisco
	{
		get
		{
			return (CalriLixElementCollection)base["PACNDisco"];
		}
	}
	
	/// <summary>
	/// 'Poller'.
	/// </summary>
	[ConfigurationProperty("Poller")]
	public CalriLixElementCollection Poller
	{
		get
		{
			return (CalriLixElementCollection)base["Poller"];
		}
	}
	
	/// <summary>
	/// 'TFTP'.
	/// </summary>
	[ConfigurationProperty("TFTP")]
	public CalriLixElementCollection TFTP
	{
		get
		{
			return (CalriLixElementCollection)base["TFTP"];
		}
	}
	
	/// <summary>
	/// 'AdapterList'.
	/// </summary>
	[ConfigurationProperty("AdapterList")]
	public CalriLixElementCollection AdapterList
	{
		get
		{
			return (CalriLixElementCollection)base["AdapterList"];
		}
	}
	
	/// <summary>
	/// 'StartUpColumns'.
	/// </summary>
	[ConfigurationProperty("StartUpColumns")]
	public CalriLixElementCollection StartUpColumns
	{
		get
		{
			return (CalriLixElementCollection)base["StartUpColumns"];
		}
	}
	
	/// <summary>
	/// 'DefaultColumns'.
	/// </summary>
	[ConfigurationProperty("DefaultColumns")]
	public CalriLixElementCollection DefaultColumns
	{
		get
		{
			return (CalriLixElementCollection)base["DefaultColumns"];
		}
	}
	
	/// <summary>
	/// 'CustomerColumns'.
	/// </summary>
	[ConfigurationProperty("CustomerColumns")]
	public CalriLixElementCollection CustomerColumns
	{
		get
		{
			return (CalriLixElementCollection)base["CustomerColumns"];
		}
	}
	
	/// <summary>
	/// 'WidthOfDefaultColumns'.
	/// </summary>
	[ConfigurationProperty("WidthOfDefaultColumns")]
	public CalriLixElementCollection WidthOfDefaultColumns
	{
		get
		{
			return (CalriLixElementCollection)base["WidthOfDefaultColumns"];
		}
	}
	
	/// <summary>
	/// 'CommonSetting'.
	/// </summary>
	[ConfigurationProperty("CommonSetting")]
	public CalriLixElementCollection CommonSetting
	{
		get
		{
			return (CalriLixElementCollection)base["CommonSetting"];
		}
	}

}
}
