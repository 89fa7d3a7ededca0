namespace CalriLix.Cobramon
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Description of EditOidDialog.
    /// </summary>
    internal class EditOidDialog
    {
        // data members
        private Window window;
        private TextBox oidBox;
        private TextBox nameBox;
        private Button ok;
        private Button cancel;

        // the edit type.         
        private OidRWType type;

        // if ok pressed.
        private bool isOK;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditOidDialog"/> class.
        /// </summary>
        /// <param name="type">
        /// Edit type.
        /// </param>
        public EditOidDialog(OidRWType type)
        {
            this.isOK = false;
            this.type = type;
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
            // The title is only set here for edit modes, so the add title must come from the XAML.
            if (this.type != OidRWType.AddNew)
            {
                this.window.Title = "Edit oid in the poll list";
            }

            // ReadOnly disables both fields, and in that mode OnOK closes without setting isOK.
            this.nameBox.IsEnabled = this.oidBox.IsEnabled = this.type != OidRWType.ReadOnly;
            this.window.ShowDialog();
        }
        
        /// <summary>
        /// Oid property.
        /// </summary>
        public string Oid
        {
            // These properties read and write the text boxes directly, so they are only valid
            // after InitComponent has run.
            get
            {
                return this.oidBox.Text;
            }

            set
            {
                this.oidBox.Text = value;
            }
        }
        
        /// <summary>
        /// Name property.
        /// </summary>
        public string Name
        {
            get
            {
                return this.nameBox.Text;
            }

            set
            {
                this.nameBox.Text = value;
            }
        }
        
        /// <summary>
        /// IsOK property.
        /// </summary>
        public bool IsOK
        {
            get
            {
                return this.isOK;
            }
        }
        
        /// <summary>
        /// Init the components.
        /// </summary>
        protected virtual void InitComponent()
        {
            // GetApp is called first, presumably so the app instance exists before ResourcePath is
            // read.
            CobramonApp.GetApp();
            string resourcePath = CobramonApp.ResourcePath;
            FileStream stream = File.OpenRead(resourcePath + "EditOidDialog.xaml");
            this.window = (Window)XamlReader.Load(stream);
            stream.Close();

            this.oidBox = (TextBox)this.window.FindName("Object");
            this.nameBox = (TextBox)this.window.FindName("Column");
            this.ok = (Button)this.window.FindName("OK");
            this.cancel = (Button)this.window.FindName("Cancel");

            this.ok.Click += new RoutedEventHandler(this.OnOK);
            this.cancel.Click += new RoutedEventHandler(this.OnCancel);
        }

        #region event handlers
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
            // In ReadOnly mode validation is skipped and IsOK stays false, so the caller treats
            // the dialog as cancelled.
            if (this.type != OidRWType.ReadOnly)
            {
                if (this.nameBox.Text.Length == 0)
                {
                    MessageBox.Show("Wrong column name.", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                if (!OidManager.IsValidOid(this.oidBox.Text))
                {
                    MessageBox.Show("Wrong Object ID format.", "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                this.isOK = true;
            }

            this.window.Close();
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
        #endregion // events
    }
}
