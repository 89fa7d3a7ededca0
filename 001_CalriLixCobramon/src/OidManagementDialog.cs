/*
 * Lets the user move columns between an available list and an ordered watch list, add, edit and
 * delete non-default columns, restore the default watch set, and on OK write the result back to
 * OManager and save it. Both list boxes hold plain strings of the form "Name--[oids]" built by
 * CreateItemString; handlers recover the name by cutting at the first "--[" and the oids from
 * between that marker and the last "]", then look the column up by name in OManager, whose
 * IsDefault flag decides what may be edited or deleted. OManager's lists are not changed until OK,
 * which rebuilds SuspendColumns and WatchColumns from the list contents and sets
 * IsWatchColumnModified; Cancel just closes. The lists are filled in ShowDialog, not in the
 * constructor.
 */
namespace CalriLix.Cobramon
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    /// <summary>
    /// Description of OidManagementDialog.
    /// </summary>
    internal class OidManagementDialog
    {
        /// <summary>
        /// Routed commands let WPF enable or disable the Edit and Delete buttons through CanEdit
        /// and CanDelete.
        /// </summary>
        private static RoutedCommand editCommand = new RoutedCommand("editCommand", typeof(OidManagementDialog));
        private static RoutedCommand deleteCommand = new RoutedCommand("DeleteCommand", typeof(OidManagementDialog));

        // components
        private Window window;
        /// <summary>
        /// Kept sorted in descending order by item text.
        /// </summary>
        private ListBox availableOids;
        /// <summary>
        /// Unsorted; its item order becomes each column's Order on OK.
        /// </summary>
        private ListBox watchListOids;
        private Button addToButton;
        private Button removeFromButton;
        private Button addButton;
        private Button editButton;
        private Button deleteButton;
        private Button defaultButton;
        private Button okButton;
        private Button cancelButton;

        // changed flag
        private bool isModified;

        /// <summary>
        /// Initializes a new instance of the <see cref="OidManagementDialog"/> class.
        /// </summary>
        public OidManagementDialog()
        {
            this.isModified = false;
            // isModified starts false and is changed only by OnOK.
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
            // Appends OManager's current columns to the lists without clearing them first.
            this.InitColumns();
            this.window.Owner = owner;
            this.window.ShowDialog();
        }
        
        /// <summary>
        /// IsWatchColumnModified property.
        /// </summary>
        public bool IsWatchColumnModified
        {
            get
            {
                // True only after an OK that changed the watch list.
                return this.isModified;
            }
        }
        
        /// <summary>
        /// Init the components.
        /// </summary>
        protected void InitComponent()
        {
            CobramonApp.GetApp();
            string resourcePath = CobramonApp.ResourcePath;
            FileStream stream = File.OpenRead(resourcePath + "OidManagementDialog.xaml");
            this.window = (Window)XamlReader.Load(stream);
            stream.Close();

            this.availableOids = (ListBox)this.window.FindName("AvailableOids");
            this.watchListOids = (ListBox)this.window.FindName("WatchListOids");
            this.addToButton = (Button)this.window.FindName("AddTo");
            this.removeFromButton = (Button)this.window.FindName("RemoveFrom");
            this.editButton = (Button)this.window.FindName("Edit");
            this.addButton = (Button)this.window.FindName("Add");
            this.deleteButton = (Button)this.window.FindName("Delete");
            this.defaultButton = (Button)this.window.FindName("Default");
            this.okButton = (Button)this.window.FindName("OK");
            this.cancelButton = (Button)this.window.FindName("Cancel");

            this.editButton.Command = OidManagementDialog.editCommand;
            // Bound on the window so the command's enabled state follows CanEdit as the selection
            // changes.
            CommandBinding binding = new CommandBinding(OidManagementDialog.editCommand, this.OnEdit, this.CanEdit);
            this.window.CommandBindings.Add(binding);

            this.deleteButton.Command = OidManagementDialog.deleteCommand;
            binding = new CommandBinding(OidManagementDialog.deleteCommand, this.OnDelete, this.CanDelete);
            this.window.CommandBindings.Add(binding);

            this.addToButton.Click += new RoutedEventHandler(this.OnAddTo);
            this.removeFromButton.Click += new RoutedEventHandler(this.OnRemoveFrom);
            this.addButton.Click += new RoutedEventHandler(this.OnAdd);
            this.defaultButton.Click += new RoutedEventHandler(this.OnDefault);

            this.okButton.Click += new RoutedEventHandler(this.OnOK);
            this.cancelButton.Click += new RoutedEventHandler(this.OnCancel);

            // An empty property name sorts by the item strings themselves, so the name leading
            // each string decides the order, "Zeta--[...]" before "Alpha--[...]".
            SortDescription sd = new SortDescription("", ListSortDirection.Descending);
            this.availableOids.Items.SortDescriptions.Add(sd);
        }
        
        /// <summary>
        /// Init column list.
        /// </summary>
        protected void InitColumns()
        {
            CobramonApp app = CobramonApp.GetApp();
            // SuspendColumns are the unwatched columns and WatchColumns the watched ones, in watch
            // order.
            List<Column> columns = app.OManager.SuspendColumns;
            foreach (Column column in columns)
            {
                this.availableOids.Items.Add(this.CreateItemString(column));
            }

            columns = app.OManager.WatchColumns;
            foreach (Column column in columns)
            {
                this.watchListOids.Items.Add(this.CreateItemString(column));
            }
        }

        #region event handlers
        /// <summary>
        /// AddTo click event handler.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnAddTo(object sender, RoutedEventArgs e)
        {
            // Removing the selected item takes it out of the selection, so the loop moves every
            // selected item, one at a time, to the end of the watch list.
            while (this.availableOids.SelectedItem != null)
            {
                string item = (string)this.availableOids.SelectedItem;
                this.availableOids.Items.Remove(item);
                this.watchListOids.Items.Add(item);
            }
        }
        
        /// <summary>
        /// RemoveFrom click event handler.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnRemoveFrom(object sender, RoutedEventArgs e)
        {
            // Same move in reverse; the sorted available list places each item by its text.
            while (this.watchListOids.SelectedItem != null)
            {
                string item = (string)this.watchListOids.SelectedItem;
                this.watchListOids.Items.Remove(item);
                this.availableOids.Items.Add(item);
            }
        }
        
        /// <summary>
        /// Add button click event handler. Pop out EditOidDialog.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnAdd(object sender, RoutedEventArgs e)
        {
            // The AddNew dialog sets IsOK only after the name is non-empty and the oid passes
            // IsValidOid.
            EditOidDialog dialog = new EditOidDialog(OidRWType.AddNew);

            dialog.ShowDialog(this.window);

            if (dialog.IsOK)
            {
                // Dropped without a message if the name or the oid matches a column in OManager,
                // which still holds the columns as they were when the dialog opened.
                if (CobramonApp.GetApp().OManager.GetByName(dialog.Name) == null && CobramonApp.GetApp().OManager.GetByOid(dialog.Oid) == null)
                {
                    this.availableOids.Items.Add(String.Format("{0}--[{1}]", dialog.Name, dialog.Oid));
                }
            }
        }
        
        /// <summary>
        /// Default button click event handler.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnDefault(object sender, RoutedEventArgs e)
        {
            int index;

            // clear watchList
            for (index = 0; index < this.watchListOids.Items.Count; )
            {
                string str = (string)this.watchListOids.Items[index];
                string name = str.Substring(0, str.IndexOf("--["));
                Column column = CobramonApp.GetApp().OManager.GetByName(name);
                if (column != null && column.IsDefault)
                {
                    ++index;
                }
                else
                {
                    this.watchListOids.Items.Remove(str);
                    this.availableOids.Items.Add(str);
                }
            }

            // add default to watchList
            for (index = 0; index < this.availableOids.Items.Count; )
            {
                string str = (string)this.availableOids.Items[index];
                string name = str.Substring(0, str.IndexOf("--["));
                Column column = CobramonApp.GetApp().OManager.GetByName(name);
                if (column != null && column.IsDefault)
                {
                    this.availableOids.Items.Remove(str);
                    this.watchListOids.Items.Add(str);
                }
                else
                {
                    ++index;
                }
            }
        }
        
        /// <summary>
        /// Edit command event handler, EditOidDialog will pop out.
        /// </summary>
        /// <param name="sender">
        /// Window.
        /// </param>
        /// <param name="e">
        /// Command args.
        /// </param>
        protected void OnEdit(object sender, ExecutedRoutedEventArgs e)
        {
            EditOidDialog dialog = null;
            // Editing only applies to the available list, matching CanEdit.
            if (this.availableOids.SelectedIndex == -1)
            {
                return;
            }

            string item = (string)this.availableOids.SelectedItem;
            string name = item.Substring(0, item.IndexOf("--["));

            Column column = CobramonApp.GetApp().OManager.GetByName(name);
            // A name not in OManager, such as one added in this session, is editable; a default
            // column opens read-only.
            OidRWType type = OidRWType.ReadWrite;
            if (column != null)
            {
                type = column.IsDefault ? OidRWType.ReadOnly : OidRWType.ReadWrite;
            }

            dialog = new EditOidDialog(type);
            dialog.Name = name;
            int b1, b2;
            b1 = item.IndexOf("--[") + 2;
            b2 = item.LastIndexOf("]");
            string oid = item.Substring(b1 + 1, b2 - b1 - 1);
            dialog.Oid = oid;
            dialog.ShowDialog(this.window); // will popup edit dialog

            if (dialog.IsOK)
            {
                if (type == OidRWType.ReadWrite)
                {
                    // The item is replaced only when name or oid changed; re-adding places it in
                    // the sorted list by its new text.
                    if (name != dialog.Name || oid != dialog.Oid)
                    {
                        this.availableOids.Items.Remove(item);
                        this.availableOids.Items.Add(String.Format("{0}--[{1}]", dialog.Name, dialog.Oid));
                    }
                }
            }
        }
        
        /// <summary>
        /// Delete command event handler.
        /// There is no confirm dialog.
        /// </summary>
        /// <param name="sender">
        /// Window.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnDelete(object sender, ExecutedRoutedEventArgs e)
        {
            List<string> names = new List<string>();
            // Items are collected first and removed afterwards so SelectedItems is not changed
            // while it is being walked. Default columns are skipped without a message.
            for (int index = 0; index < this.availableOids.SelectedItems.Count; ++index)
            {
                string item = (string)this.availableOids.SelectedItems[index];
                string name = item.Substring(0, item.IndexOf("--["));
                Column column = CobramonApp.GetApp().OManager.GetByName(name);
                if (column == null || !column.IsDefault)
                {
                    names.Add(item);
                }
            }

            int nameIndex;
            for (nameIndex = 0; nameIndex < names.Count; ++nameIndex)
            {
                // Only the list changes here; OManager loses the column when OK rebuilds its lists
                // from the list boxes.
                this.availableOids.Items.Remove(names[nameIndex]);
            }

            names.Clear();
        }
        
        /// <summary>
        /// OK button click event handler. It will save the xml file.
        /// </summary>
        /// <param name="sender">
        /// Button.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        protected void OnOK(object sender, RoutedEventArgs e)
        {
            // Every available item becomes a column marked unwatched with Order -1.
            List<Column> columns = new List<Column>();
            for (int index = 0; index < this.availableOids.Items.Count; ++index)
            {
                Column column = this.GetColumn((string)this.availableOids.Items[index]);
                column.Order = -1;
                column.IsWatching = false;
                columns.Add(column);
            }

            List<Column> watchedColumns = new List<Column>();
            List<Column> origColumns = CobramonApp.GetApp().OManager.WatchColumns;
            // isModified only tracks changes to the watch list: its length, the order of names or a
            // watched entry's oids. Edits and deletions in the available list do not set it.
            if (origColumns.Count != this.watchListOids.Items.Count)
            {
                this.isModified = true;
            }

            for (int index = 0; index < this.watchListOids.Items.Count; ++index)
            {
                // The oids are compared before GetColumn applies the entry's oids to the column.
                if (index < origColumns.Count && (string)this.watchListOids.Items[index] != this.CreateItemString(origColumns[index]))
                {
                    this.isModified = true;
                }
                // Position in the watch list becomes the column's Order.
                Column column = this.GetColumn((string)this.watchListOids.Items[index]);
                column.Order = index;
                column.IsWatching = true;
                watchedColumns.Add(column);
                // Once the flag is set the remaining checks are skipped; a name differing from the
                // original at the same position, or an entry beyond the original count, sets it.
                // Example: original [A, B] and list [B, A] differ at index 0.
                if (!this.isModified)
                {
                    if (index < origColumns.Count)
                    {
                        if (column.Name != origColumns[index].Name)
                        {
                            this.isModified = true;
                        }
                    }
                    else
                    {
                        this.isModified = true;
                    }
                }
            }

            // Both lists are built before this point, so every GetColumn lookup by name runs
            // before OManager's lists are cleared and refilled in list order.
            CobramonApp.GetApp().OManager.SuspendColumns.Clear();
            for (int index = 0; index < columns.Count; ++index)
            {
                CobramonApp.GetApp().OManager.SuspendColumns.Add(columns[index]);
            }

            columns.Clear();

            CobramonApp.GetApp().OManager.WatchColumns.Clear();
            for (int index = 0; index < watchedColumns.Count; ++index)
            {
                CobramonApp.GetApp().OManager.WatchColumns.Add(watchedColumns[index]);
            }

            watchedColumns.Clear();
            // Writes the rebuilt lists out before the window closes.
            CobramonApp.GetApp().OManager.Save();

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

        /// <summary>
        /// CanEdit.
        /// </summary>
        /// <param name="sender">
        /// Window.
        /// </param>
        /// <param name="e">
        /// Command args.
        /// </param>
        protected void CanEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both commands check only the available list, so nothing selected in the watch list
            // enables them.
            e.CanExecute = this.availableOids.SelectedItem != null;
        }
        
        /// <summary>
        /// CanDelete.
        /// </summary>
        /// <param name="sender">
        /// Window.
        /// </param>
        /// <param name="e">
        /// Command args.
        /// </param>
        protected void CanDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.availableOids.SelectedItem != null;
        }
        #endregion // events

        #region helper functions
        /// <summary>
        /// Create Item string for listbox.
        /// </summary>
        /// <param name="column">
        /// Column.
        /// </param>
        /// <returns>
        /// Item string.
        /// </returns>
        private string CreateItemString(Column column)
        {
            string oids = null;
            // Oids are joined with ", ", so a column "Cpu" with two oids gives "Cpu--[a, b]";
            // names are cut at the first "--[", so a name must not contain it.
            oids = string.Join(", ", column.Oids.ToArray());
            return string.Format("{0}--[{1}]", column.Name, oids);
        }
        
        /// <summary>
        /// Get column by listbox item string.
        /// </summary>
        /// <param name="item">
        /// Item string.
        /// </param>
        /// <returns>
        /// Column.
        /// </returns>
        private Column GetColumn(string item)
        {
            Column column = null;
            string oidString = null;
            string name = item.Substring(0, item.IndexOf("--["));
            int b1, b2;
            b1 = item.IndexOf("--[") + 2;
            b2 = item.LastIndexOf("]");
            oidString = item.Substring(b1 + 1, b2 - b1 - 1);
            // A known non-default column gets its oids replaced from the item text; a default
            // column keeps its stored oids whatever the text says; an unknown name becomes a new
            // Column built from the text.
            column = CobramonApp.GetApp().OManager.GetByName(name);
            if (column != null)
            {
                if (!column.IsDefault)
                {
                    OidManager.SetColumnOids(oidString, ref column);
                }
            }
            else
            {
                column = new Column();
                column.Name = name;
                OidManager.SetColumnOids(oidString, ref column);
            }

            return column;
        }
        #endregion
    }
}
