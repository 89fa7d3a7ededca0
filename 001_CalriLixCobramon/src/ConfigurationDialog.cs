/*
 * Edits per-adapter IP ranges, the auto-assign flag and the firmware database folder in a window
 * whose layout is loaded from a XAML file at run time. InitComponent builds the window and wires
 * the handlers. OnLoaded finds the eight byte TextBoxes inside the two IP control templates. The
 * adapter ComboBox selection decides which adapterList entry those boxes show, and currentIndex
 * ties the boxes to that entry. Edits stay in adapterList until OK, which copies every entry into
 * the DManager adapters and the configuration section and saves; Cancel only closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Win32;
using CalriLix;
using CalriLix.PACNDisco;
using CalriLix.PACNFirm;

namespace CalriLix.Cobramon
{
    internal partial class ConfigurationDialog
    {
        public ConfigurationDialog()
        {
            adapterList = new List<CalriLixElement>();

            InitComponent();

            // -1 means no adapter's values are in the IP boxes yet, so the first selection change
            // has nothing to save back.
            currentIndex = -1;
        }

        /// <summary>
        /// Blocks until the window closes; setting Owner keeps the dialog on top of the owner
        /// window.
        /// </summary>
        public void ShowDialog(Window owner)
        {
            window.Owner = owner;
            window.ShowDialog();
        }

        protected virtual void InitComponent()
        {
            FileStream stream = null;
            // The markup comes from the file under CobramonApp.ResourcePath; OpenRead throws if
            // the file is absent, and the cast yields null if the root element is not a Window.
            stream = System.IO.File.OpenRead(CobramonApp.ResourcePath + "ConfigurationDialog.xaml");
            window = XamlReader.Load(stream) as Window;
            stream.Close();

            // Controls are found by their x:Name in the loaded markup; a name that is absent
            // leaves its field null, and the handler hookups below then throw.
            adapter = window.FindName("Adapter") as ComboBox;
            autoAssign = window.FindName("AutoAssign") as CheckBox;
            ipAddressStart = window.FindName("IPStart") as Control;
            ipAddressEnd = window.FindName("IPEnd") as Control;
            databaseLocation = window.FindName("DatabaseLocation") as TextBox;
            ipDefault = window.FindName("IPDefault") as Button;
            dbDefault = window.FindName("DBDefault") as Button;
            browse = window.FindName("Browse") as Button;
            ok = window.FindName("OK") as Button;
            cancel = window.FindName("Cancel") as Button;

            autoAssign.Click += new RoutedEventHandler(this.OnAutoAssign);            
            ok.Click += new RoutedEventHandler(this.OnOK);
            cancel.Click += new RoutedEventHandler(this.OnCancel);
            ipDefault.Click += new RoutedEventHandler(this.OnIPDefault);
            browse.Click += new RoutedEventHandler(this.OnBrowse);
            dbDefault.Click += new RoutedEventHandler(this.OnDBDefault);
            adapter.SelectionChanged += new SelectionChangedEventHandler(this.OnSelchangeAdapter);

            // A Style is sealed once it is applied, so the key, text-change and focus handlers are
            // added here while the window is still unshown. Every TextBox that uses IPTextStyle,
            // including the byte boxes in both IP templates, then shares them.
            ipTextStyle = window.FindName("IPTextStyle") as Style;
            EventSetter es;
            es = new EventSetter();
            es.Event = UIElement.PreviewKeyDownEvent;
            es.Handler = new KeyEventHandler(this.OnIPTextPreviewKeyDown);
            ipTextStyle.Setters.Add(es);
            es = new EventSetter();
            es.Event = TextBoxBase.TextChangedEvent;
            es.Handler = new TextChangedEventHandler(this.OnIPTextChanged);
            ipTextStyle.Setters.Add(es);
            es = new EventSetter();
            es.Event = UIElement.GotFocusEvent;
            es.Handler = new RoutedEventHandler(this.OnIPTextGotFocus);
            ipTextStyle.Setters.Add(es);

            // Template parts exist only after the templates are applied, so the byte box lookup
            // and InitDialog wait for Loaded.
            window.Loaded += new RoutedEventHandler(this.OnLoaded);
        }

        protected void OnAutoAssign(object sender, RoutedEventArgs e)
        {
            OnSetAutoAssign();
        }

        /// <summary>
        /// Commits the visible boxes to the current entry first, because OnSelchangeAdapter saves
        /// an entry only when the user leaves it.
        /// </summary>
        protected void OnOK(object sender, RoutedEventArgs e)
        {
            string start = null;
            string end = null;
            string autostatus = null;
            string adapterName = null;
            Adapter adp = null;
            int i;

            if (currentIndex != -1)
            {
                start = GetIPStartString();
                end = GetIPEndString();

                // IsValidIP sees the joined text, so an empty box produces a string such as
                // 10..0.1.
                if (IPAddressDialog.IsValidIP(start) && IPAddressDialog.IsValidIP(end))
                {
                    adapterList[currentIndex].IPDefaultStart = start;
                    adapterList[currentIndex].IPDefaultEnd = end;

                    if (autoAssign.IsChecked == true)
                        autostatus = "1";
                    else
                        autostatus = "0";

                    adapterList[currentIndex].AutoAssign = autostatus;
                }
                else 
                {
                    // Returning here leaves the window open with nothing written, so the user can
                    // correct the address.
                    MessageBox.Show("Invalid ip address!", "Error!");
                    return;
                }
                
                // Reached only with a valid range: the shown adapter becomes the active one, and
                // its Value is stored as Adapter Index.
                CobramonApp.GetApp().DManager.SetNewAdapter(adapterList[currentIndex].Value);
                CalriLixConfiguration.SetValue("CommonSetting", "Adapter Index", adapterList[currentIndex].Value);
            }

            // The section list is cleared and rebuilt so each entry appears once; each entry's
            // Value is the key into DManager.Adapters, whose live settings are updated to match.
            CalriLixConfiguration.Section.AdapterList.RemoveAll();
            for (i = 0; i < adapterList.Count; i++)
            {
                adapterName = adapterList[i].Value;
                adp = CobramonApp.GetApp().DManager.Adapters[adapterName];
                adp.ip_start = adapterList[i].IPDefaultStart;
                adp.ip_end = adapterList[i].IPDefaultEnd;
                // The string flag "1" maps to true; anything else, including null, maps to false.
                adp.autoassign = adapterList[i].AutoAssign == "1";
                CalriLixConfiguration.Section.AdapterList.Add(adapterList[i]);
            }

            CobramonApp.GetApp().DatabaseLocation = databaseLocation.Text;
            CalriLixConfiguration.SetValue("CommonSetting", "Firmware Location", databaseLocation.Text);
            // Save runs after both the adapter list and the folder are set, so the file gets them
            // together.
            CalriLixConfiguration.Save();

            window.Close();
        }

        protected void OnCancel(object sender, RoutedEventArgs e)
        {
            window.Close();
        }

        /// <summary>
        /// The index check skips a reselection of the entry already shown, and -1 (no selection) is
        /// ignored.
        /// </summary>
        protected void OnSelchangeAdapter(object sender, SelectionChangedEventArgs args)
        {
            int index;
            string start = null;
            string end = null;
            string autostatus = null;

            index = adapter.SelectedIndex;
            if(index != -1 && index != currentIndex)
            {
                // Saves the outgoing entry before the boxes are overwritten. An invalid range only
                // warns, so its edits are dropped, the entry keeps its previous values and the
                // switch still goes ahead.
                if (currentIndex != -1)
                {
                    start = GetIPStartString();
                    end = GetIPEndString();

                    if (IPAddressDialog.IsValidIP(start) && IPAddressDialog.IsValidIP(end))
                    {
                        adapterList[currentIndex].IPDefaultStart = start;
                        adapterList[currentIndex].IPDefaultEnd = end;

                        if (autoAssign.IsChecked == true)
                            autostatus = "1";
                        else
                            autostatus = "0";

                        adapterList[currentIndex].AutoAssign = autostatus;
                    }
                    else 
                    {
                        MessageBox.Show("Invalid ip address!", "Warning");
                    }
                }

                // Calling OnSetAutoAssign after loading keeps the boxes' enabled state in step
                // with the loaded flag; currentIndex is updated last so the next change saves into
                // this entry.
                SetIPStartString(adapterList[index].IPDefaultStart);
                SetIPEndString(adapterList[index].IPDefaultEnd);
                autoAssign.IsChecked = adapterList[index].AutoAssign == "1";
                OnSetAutoAssign();
                currentIndex = index;
            }
        } 

        /// <summary>
        /// Restores the selected adapter's default range and its current autoassign flag from
        /// DManager.Adapters, and writes them straight into adapterList so they are kept even if
        /// the user changes adapter before OK.
        /// </summary>
        protected void OnIPDefault(object sender, RoutedEventArgs e)
        {
            int index;
            string adapterName = null;
            string autostatus = null;
            Adapter adp = null;

            index = adapter.SelectedIndex;
            if (index != -1)
            {
                // The selected item is taken as the adapter name and used as the key into
                // Adapters.
                adapterName = (string)adapter.SelectedItem;
                adp = CobramonApp.GetApp().DManager.Adapters[adapterName];
                SetIPStartString(adp.ip_start_default);
                SetIPEndString(adp.ip_end_default);
                autoAssign.IsChecked = adp.autoassign;
                OnSetAutoAssign();
                adapterList[index].IPDefaultStart = adp.ip_start_default;
                adapterList[index].IPDefaultEnd = adp.ip_end_default;

                if (adp.autoassign == true)
                    autostatus = "1";
                else
                    autostatus = "0";

                adapterList[index].AutoAssign = autostatus;
            }
        }

        /// <summary>
        /// OpenFileDialog is used to pick a folder: the filter matches no real files, the
        /// placeholder file name is accepted because CheckFileExists is false, and only the
        /// directory part of the returned path is kept.
        /// </summary>
        protected void OnBrowse(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = null; 
            string dirName = null;
 
            ofd = new OpenFileDialog();
            ofd.RestoreDirectory = true;
            ofd.InitialDirectory = databaseLocation.Text;
            ofd.Title = "Please choose a folder";
            ofd.CheckFileExists = false;
            ofd.FileName = "[Get Folder\u00A1\u00AD]";
            ofd.Filter = "Folders|no.files";

            if (ofd.ShowDialog() == true)
            {
                dirName = Path.GetDirectoryName(ofd.FileName); 
                // GetDirectoryName returns null for a root path, in which case the old text stays.
                if (dirName != null && dirName.Length > 0)
                {
                    databaseLocation.Text = dirName;
                }
            }
        } 

        protected void OnDBDefault(object sender, RoutedEventArgs e)
        {
            CobramonApp.GetApp();
            databaseLocation.Text = CobramonApp.DefaultDBLocation;
        }

        /// <summary>
        /// All eight byte boxes share this handler through IPTextStyle. byte1 and byte5 are the
        /// first boxes and byte4 and byte8 the last boxes of the start and end addresses, so arrow
        /// and period moves never cross from one address into the other.
        /// </summary>
        protected void OnIPTextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox t = null;
            Key k;

            // While an IME is active, the real key is reported through ImeProcessedKey.
            if (e.Key == Key.ImeProcessed)
                k = e.ImeProcessedKey;
            else
                k = e.Key;

            t = sender as TextBox;

            // Left or Up with the caret at position 0 steps back one box, e.g. from byte2 to
            // byte1.
            if (k == Key.Left || k == Key.Up)
            {
                if (t != null && t.CaretIndex == 0 && (t != byte1 && t != byte5))
                    t.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
            }
            else if (k == Key.Right || k == Key.Down)
            {
                if (t != null && t.CaretIndex == t.Text.Length && 
                    (t != byte4 && t != byte8))
                    t.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else if (k == Key.Decimal || k == Key.OemPeriod)
            {
                // A period acts as a separator: it jumps ahead only once the box holds a digit,
                // and it is always swallowed so it never enters the text.
                if (t != null && t != byte4 && t != byte8 && t.Text.Length > 0)
                    t.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
            }
            else if((k < Key.NumPad0 || k > Key.NumPad9) &&
                    (k < Key.D0 || k > Key.D9) &&
                    k != Key.Enter && k != Key.Return && k != Key.Back && k != Key.Delete)
            {
                // Any key other than digits, Enter, Back and Delete is swallowed here, so letters
                // never reach the box.
                e.Handled = true;  
            }
        }
        
        /// <summary>
        /// Clamps the value and advances the focus; a value above 255, such as 300, shows a message
        /// and is replaced with 255.
        /// </summary>
        protected void OnIPTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox t = null;
            int num;
            int l = 0;
            IEnumerator<TextChange> it;
            TextChange tc = null;

            t = sender as TextBox;

            if (t == null)
                return;
        
            num = 0;
            // Empty or non-numeric text fails TryParse and is left alone.
            if (int.TryParse(t.Text, out num))
            {
                if (num < 0 || num > 255)
                {
                    MessageBox.Show("IP byte must be in [0, 255]!");
                    t.Text = "255";
                }
            }

            // l sums the characters removed by this change; typing removes none, while deleting or
            // replacing removes some.
            l = 0;
            it = e.Changes.GetEnumerator();
            try
            {
                while (it.MoveNext())
                {
                    tc = it.Current;
                    l += tc.RemovedLength;
                }
            }
            finally
            {
                if (it != null)
                    it.Dispose();
            }
        
            // Moves on after the third typed digit, e.g. typing 1, 9, 2 in byte1 jumps to byte2. A
            // deletion that leaves three characters does not jump, and the last box of each
            // address stays put.
            if (t.Text.Length == 3 && l == 0 &&
                (t != byte4 && t != byte8))  
            {
                t.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); 
            }
        }

        /// <summary>
        /// Selecting all on focus means the next digit replaces the whole byte instead of being
        /// appended to it.
        /// </summary>
        protected void OnIPTextGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox t = null;

            t = sender as TextBox;
            if (t != null)
                t.Select(0, t.Text.Length);
        } 

        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Both IP controls use a template with parts Byte1 to Byte4; the start control's parts
            // become byte1 to byte4 and the end control's become byte5 to byte8.
            byte1 = ipAddressStart.Template.FindName("Byte1", ipAddressStart) as TextBox;
            byte2 = ipAddressStart.Template.FindName("Byte2", ipAddressStart) as TextBox; 
            byte3 = ipAddressStart.Template.FindName("Byte3", ipAddressStart) as TextBox; 
            byte4 = ipAddressStart.Template.FindName("Byte4", ipAddressStart) as TextBox; 
            byte5 = ipAddressEnd.Template.FindName("Byte1", ipAddressEnd) as TextBox;
            byte6 = ipAddressEnd.Template.FindName("Byte2", ipAddressEnd) as TextBox; 
            byte7 = ipAddressEnd.Template.FindName("Byte3", ipAddressEnd) as TextBox; 
            byte8 = ipAddressEnd.Template.FindName("Byte4", ipAddressEnd) as TextBox; 

            InitDialog();
        }

        /// <summary>
        /// Only an explicitly unchecked box enables manual range entry and the default button; a
        /// checked or indeterminate box disables them.
        /// </summary>
        private void OnSetAutoAssign()
        {
            bool en = autoAssign.IsChecked == false;
            ipAddressStart.IsEnabled = en;
            ipAddressEnd.IsEnabled = en;
            ipDefault.IsEnabled = en;
        }
        
        /// <summary>
        /// Joins the four boxes with dots without checking them; callers validate the result with
        /// IsValidIP.
        /// </summary>
        private string GetIPStartString()
        {
            string s = string.Format("{0}.{1}.{2}.{3}", byte1.Text, byte2.Text, byte3.Text, byte4.Text);
            return s;
        }

        private string GetIPEndString()
        {
            string s = string.Format("{0}.{1}.{2}.{3}", byte5.Text, byte6.Text, byte7.Text, byte8.Text);
            return s;
        }

        /// <summary>
        /// The boxes are cleared first, so null or any text that does not split into exactly four
        /// parts leaves them empty; 192.168.1, for example, stays blank.
        /// </summary>
        private void SetIPStartString(string ip)
        {
            string[] bytes = null;
            char[] dot = new char[1];
            dot[0] = '.';

            byte1.Text = "";
            byte2.Text = "";
            byte3.Text = "";
            byte4.Text = "";

            if (ip != null)
            {
                bytes = ip.Split(dot);
                if (bytes.Length == 4)
                {
                    byte1.Text = bytes[0];
                    byte2.Text = bytes[1];
                    byte3.Text = bytes[2];
                    byte4.Text = bytes[3];
                }
            }
        }

        /// <summary>
        /// Mirrors SetIPStartString for the end address boxes byte5 to byte8.
        /// </summary>
        private void SetIPEndString(string ip)
        {
            string[] bytes = null;
            char[] dot = new char[1];
            dot[0] = '.';

            byte5.Text = "";
            byte6.Text = "";
            byte7.Text = "";
            byte8.Text = "";

            if (ip != null)
            {
                bytes = ip.Split(dot);
                if (bytes.Length == 4)
                {
                    byte5.Text = bytes[0];
                    byte6.Text = bytes[1];
                    byte7.Text = bytes[2];
                    byte8.Text = bytes[3];
                }
            }
        }

        private Window window;
        /// <summary>
        /// byte1 to byte4 hold the start address parts and byte5 to byte8 the end parts; all are
        /// null until OnLoaded runs.
        /// </summary>
        private TextBox byte1;
        private TextBox byte2;
        private TextBox byte3;
        private TextBox byte4;
        private TextBox byte5;
        private TextBox byte6;
        private TextBox byte7;
        private TextBox byte8;

        private Style ipTextStyle;
        private Control ipAddressStart;
        private Control ipAddressEnd;
        private ComboBox adapter;
        private CheckBox autoAssign;
        private TextBox databaseLocation;
        private Button ipDefault;
        private Button dbDefault;
        private Button browse;
        private Button ok;
        private Button cancel;
        
        /// <summary>
        /// Working copy of the adapter settings; edits land here and reach the configuration only
        /// in OnOK.
        /// </summary>
        private List<CalriLixElement> adapterList;
        /// <summary>
        /// Index in adapterList whose values the IP boxes currently show, or -1.
        /// </summary>
        private int currentIndex;
    }
} 
