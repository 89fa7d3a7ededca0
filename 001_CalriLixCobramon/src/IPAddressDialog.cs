/*
 * Asks for a new address for the device whose MAC appears in the title, starting from its current
 * address and checking the result against that address's subnet. The window and buttons come from
 * a XAML file read at construction, but the four byte boxes live inside the IPAddress control's
 * template, so they are looked up and filled only when that control raises Loaded. Key filtering,
 * range checking, auto-advance and select-all-on-focus are added as event setters on the
 * IPTextStyle style, so all four boxes share one set of handlers. On OK the boxes are joined with
 * dots, validated and stored in the field that IP returns; Cancel leaves the starting address
 * there.
 */
namespace CalriLix.Cobramon
{
    using System;
    using System.IO;
    using System.Net;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;

    /// <summary>
    /// Description of IPAddressDialog.
    /// </summary>
    internal class IPAddressDialog
    {
        // priviate data members                    
        private Window window;
        /// <summary>
        /// The byte boxes stay null until OnIPAddressLoaded runs; the key and text handlers compare
        /// the sender with byte1 and byte4 so focus never moves before the first box or past the
        /// last.
        /// </summary>
        private TextBox byte1;
        private TextBox byte2;
        private TextBox byte3;
        private TextBox byte4;
        private Button ok;
        private Button cancel;
        /// <summary>
        /// Style shared by the byte boxes; InitComponent adds the key, text and focus handlers to
        /// it.
        /// </summary>
        private Style ipTextStyle;
        private Control ipAddress;
        /// <summary>
        /// Holds the starting address, and after an accepted OK the new one; it is also the
        /// reference address for the subnet check.
        /// </summary>
        private string ip;
        /// <summary>
        /// Used only to build the window title.
        /// </summary>
        private string mac;
        /// <summary>
        /// Mask text handed to IsSameSubnet when OK is pressed.
        /// </summary>
        private string subnet;

        /// <summary>
        /// Initializes a new instance of the <see cref="IPAddressDialog"/> class.
        /// </summary>
        /// <param name="ip">
        /// IP.
        /// </param>
        /// <param name="mac">
        /// Mac.
        /// </param>
        /// <param name="subnet">
        /// Subnet.
        /// </param>
        public IPAddressDialog(string ip, string mac, string subnet)
        {
            this.ip = ip;
            this.mac = mac;
            this.subnet = subnet;
            // Called last because it puts mac into the title and wires the Loaded handler that
            // later reads ip.
            this.InitComponent();
        }
        
        /// <summary>
        /// Show dialog.
        /// </summary>
        /// <param name="owner">
        /// Owner.
        /// </param>
        public void ShowDialog(Window owner)
        {
            this.window.Owner = owner;
            // Blocks until the window closes; IP then holds the result.
            this.window.ShowDialog();
        }
        
        /// <summary>
        /// IP property.
        /// </summary>
        public string IP
        {
            get
            {
                // Returns the starting address unless OK accepted a new one.
                return this.ip;
            }
        }
        
        /// <summary>
        /// Check IP address string is valid.
        /// </summary>
        /// <param name="ip">
        /// IP string.
        /// </param>
        /// <returns>
        /// True if IP is valid.
        /// </returns>
        public static bool IsValidIP(string ip)
        {
            IPAddress addr = null;
            // Accepts any form IPAddress.TryParse recognises, IPv6 included; the parsed value
            // itself is thrown away.
            return IPAddress.TryParse(ip, out addr);
        }
        
        /// <summary>
        /// Check if new IP address in same subnet with the given IP address.
        /// </summary>
        /// <param name="ip">
        /// Given IP.
        /// </param>
        /// <param name="newIP">
        /// New IP.
        /// </param>
        /// <param name="subnet">
        /// Subnet mask.
        /// </param>
        /// <returns>
        /// True if same subnet.
        /// </returns>
        public static bool IsSameSubnet(string ip, string newIP, string subnet)
        {
            IPAddress addr1 = null;
            IPAddress addr2 = null;
            IPAddress mask = null;

            // Parse throws on malformed text; any failure is shown to the user and reported as a
            // different subnet.
            try
            {
                addr1 = IPAddress.Parse(ip);
                addr2 = IPAddress.Parse(newIP);
                mask = IPAddress.Parse(subnet);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "IP address parse error!");
                return false;
            }

            byte[] bytes1 = addr1.GetAddressBytes();
            byte[] bytes2 = addr2.GetAddressBytes();
            byte[] maskBytes = mask.GetAddressBytes();

            // IPv4 yields 4 bytes and IPv6 16, so mixing families, or a mask of the other family,
            // counts as a different subnet.
            if (bytes1.Length != bytes2.Length || bytes1.Length != maskBytes.Length)
            {
                return false;
            }

            for (int index = 0; index < bytes1.Length; ++index)
            {
                if ((bytes1[index] & maskBytes[index]) != (bytes2[index] & maskBytes[index]))
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Init components.
        /// </summary>
        protected virtual void InitComponent()
        {
            // The stream is only needed while XamlReader builds the tree, so it is closed right
            // after Load.
            FileStream stream = File.OpenRead(CobramonApp.ResourcePath + "IPAddressDialog.xaml");
            this.window = (Window)XamlReader.Load(stream);
            stream.Close();

            this.ok = (Button)this.window.FindName("OK");
            this.cancel = (Button)this.window.FindName("Cancel");
            this.ok.Click += new RoutedEventHandler(this.OnOK);
            this.cancel.Click += new RoutedEventHandler(this.OnCancel);

            this.ipTextStyle = (Style)this.window.FindName("IPTextStyle");
            // The byte boxes come from this control's template, which is not applied yet, so their
            // lookup is deferred to its Loaded event.
            this.ipAddress = (Control)this.window.FindName("IPAddress");
            this.ipAddress.Loaded += new RoutedEventHandler(this.OnIPAddressLoaded);

            // Key filter, run before the text box acts on the key.
            EventSetter eventSetter = new EventSetter();
            eventSetter.Event = UIElement.PreviewKeyDownEvent;
            eventSetter.Handler = new KeyEventHandler(this.OnIPTextPreviewKeyDown);
            this.ipTextStyle.Setters.Add(eventSetter);

            eventSetter = new EventSetter();
            // Range check and auto-advance after any change, including pasted text the key filter
            // never sees.
            eventSetter.Event = TextBoxBase.TextChangedEvent;
            eventSetter.Handler = new TextChangedEventHandler(this.OnIPTextChanged);
            this.ipTextStyle.Setters.Add(eventSetter);
            
            eventSetter = new EventSetter();
            // Selects the box's content whenever it gets focus.
            eventSetter.Event = UIElement.GotFocusEvent;
            eventSetter.Handler = new RoutedEventHandler(this.OnIPTextGotFocus);
            this.ipTextStyle.Setters.Add(eventSetter);

            this.window.Title = "IP Assignment - " + this.mac;
        }

        #region events
        /// <summary>
        /// OK button click event handler.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnOK(object sender, RoutedEventArgs e)
        {
            // Empty boxes leave adjacent dots, such as "10..0.1", which then fails validation.
            string ip = this.GetIPString();
            if (IsValidIP(ip))
            {
                // Compared against the starting address; a different subnet only warns, OK accepts
                // anyway and Cancel returns to editing with the dialog still open.
                if (!IsSameSubnet(this.ip, ip, this.subnet))
                {
                    MessageBoxResult res = MessageBox.Show("New IP address may be unreachable.", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
                    if (res == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                // ip is overwritten only after validation, so IP never returns a rejected value.
                this.ip = ip;
                this.window.Close();
            }
            else
            {
                // An invalid address keeps the dialog open for correction.
                MessageBox.Show("The input text is not an valid IP Address", "Error");
            }
        }
        
        /// <summary>
        /// Cancel button click event handler.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnCancel(object sender, RoutedEventArgs e)
        {
            this.window.Close();
        }
        
        /// <summary>
        /// Preview KeyDown event handler.
        /// </summary>
        /// <param name="sender">
        /// TextBox.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnIPTextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While an IME handles input the real key arrives in ImeProcessedKey.
            Key key = e.Key == Key.ImeProcessed ? e.ImeProcessedKey : e.Key;
            TextBox text = (TextBox)sender;
            switch (key)
            {
                // Left or Up at the start of a box jumps to the previous box, except in the first
                // one.
                case Key.Left:
                case Key.Up:
                    if (text != null && text.CaretIndex == 0 && text != this.byte1)
                    {
                        text.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                    }

                    break;

                // Right or Down at the end of a box jumps to the next box, except in the last one.
                case Key.Right:
                case Key.Down:
                    if (text != null && text.CaretIndex == text.Text.Length && text != this.byte4)
                    {
                        text.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }

                    break;

                // A period acts as a separator: it moves to the next box when the current one is
                // not empty, and is always marked handled so no dot is ever typed.
                case Key.Decimal:
                case Key.OemPeriod:
                    if (text != null && text != this.byte4 && text.Text.Length > 0)
                    {
                        text.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }

                    e.Handled = true;
                    break;

                // Digits, Enter and the editing keys pass through unchanged.
                case Key.D0:
                case Key.D1:
                case Key.D2:
                case Key.D3:
                case Key.D4:
                case Key.D5:
                case Key.D6:
                case Key.D7:
                case Key.D8:
                case Key.D9:
                case Key.Return:
                case Key.Back:
                case Key.Delete:
                    break;

                case Key.NumPad0:
                case Key.NumPad1:
                case Key.NumPad2:
                case Key.NumPad3:
                case Key.NumPad4:
                case Key.NumPad5:
                case Key.NumPad6:
                case Key.NumPad7:
                case Key.NumPad8:
                case Key.NumPad9:
                    break;

                // Every other key is swallowed, letters and Tab included.
                default:
                    e.Handled = true;
                    break;
            }
        }
        
        /// <summary>
        /// Text changed event handler.
        /// </summary>
        /// <param name="sender">
        /// TextBox.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnIPTextChanged(object sender, TextChangedEventArgs e)
        {                       
            TextBox text = (TextBox)sender;
            if (text == null)
            {
                return;
            }

            int num = 0;
            // Empty or non-numeric text skips the range check.
            if (Int32.TryParse(text.Text, out num))
            {
                // Example: typing a third digit to make "300" shows the message and resets the box
                // to "255"; assigning Text raises this handler again with an in-range value.
                if (num < 0 || num > 255)
                {
                    MessageBox.Show("IP byte must be in [0, 255]!");
                    text.Text = "255";
                }
            }

            // Adds up the characters removed by all changes; a pure insertion gives zero.
            int removedLength = 0;
            foreach (TextChange change in e.Changes)
            {
                removedLength += change.RemovedLength;
            }

            // Typing the third digit moves on, so "19" plus "2" jumps to the next box; deletions,
            // replacements and the last box never advance.
            if (text.Text.Length == 3 && removedLength == 0 && text != this.byte4)
            {
                text.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        
        /// <summary>
        /// Loaded event handler.
        /// </summary>
        /// <param name="sender">
        /// Control.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnIPAddressLoaded(object sender, RoutedEventArgs e)
        {
            // Template parts are looked up with the templated control as their parent.
            this.byte1 = (TextBox)this.ipAddress.Template.FindName("Byte1", this.ipAddress);
            this.byte2 = (TextBox)this.ipAddress.Template.FindName("Byte2", this.ipAddress);
            this.byte3 = (TextBox)this.ipAddress.Template.FindName("Byte3", this.ipAddress);
            this.byte4 = (TextBox)this.ipAddress.Template.FindName("Byte4", this.ipAddress);
            // Fills the boxes from the starting address; three-digit parts can trigger
            // auto-advance, so focus is set to the first box afterwards.
            this.SetIPString(this.ip);
            this.byte1.Focus();
        }

        /// <summary>
        /// GotFocus event handler. This will select all text.
        /// </summary>
        /// <param name="sender">
        /// TextBox.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnIPTextGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox text = (TextBox)sender;
            if (text != null)
            {
                // Selecting everything lets the next typed digits replace the old byte.
                text.Select(0, text.Text.Length);
            }
        }

        #endregion // events

        #region helper functions
        /// <summary>
        /// Get IP address string.
        /// </summary>
        /// <returns>
        /// IP address.
        /// </returns>
        private string GetIPString()
        {
            // Text is joined as typed, with no trimming or number check; IsValidIP does the
            // checking.
            return String.Format("{0}.{1}.{2}.{3}", this.byte1.Text, this.byte2.Text, this.byte3.Text, this.byte4.Text);
        }
        
        /// <summary>
        /// Given IP address string to initial IP address dialog.
        /// </summary>
        /// <param name="ip">
        /// IP string.
        /// </param>
        private void SetIPString(string ip)
        {
            string[] bytes;
            // Clearing first means a null address or one that does not split into four parts
            // leaves every box empty.
            this.byte1.Text = string.Empty;
            this.byte2.Text = string.Empty;
            this.byte3.Text = string.Empty;
            this.byte4.Text = string.Empty;
            if (ip != null)
            {
                bytes = ip.Split(new char[] { '.' });
                if (bytes.Length == 4)
                {
                    this.byte1.Text = bytes[0];
                    this.byte2.Text = bytes[1];
                    this.byte3.Text = bytes[2];
                    this.byte4.Text = bytes[3];
                }
            }
        }
        #endregion
    }
}
