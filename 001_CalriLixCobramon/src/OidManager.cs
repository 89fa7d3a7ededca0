/*
 * Holds every configured column in one of two lists: WatchColumns, the displayed columns, whose
 * Order equals their list index, and SuspendColumns, the rest. Init loads default and customer
 * columns from configuration, dropping any whose OID list fails validation, then moves the
 * StartUpColumns entries into the watch list with their saved widths. Save rebuilds the three
 * configuration collections from the lists and writes the file. Lookups by name or OID search the
 * watch list before the suspended one, and moving a column between the lists renumbers Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalriLix.Cobramon
{
    internal class OidManager
    {
        /// <summary>
        /// A single OID must start and end with a digit.
        /// </summary>
        static Regex oidRegex = 
            new Regex(@"^(\d)+(\.\d+)*$");
        public OidManager()
        {
            SuspendColumns = new List<Column>();
            WatchColumns = new List<Column>();
        }
        public List<Column> SuspendColumns { get; set; }
        public List<Column> WatchColumns { get; set; }
        public void Init()
        {
            // Load oid data from config file
            Column c = null;
            // Default columns load before customer ones, so with repeated names a lookup in
            // SuspendColumns finds the default column first.
            AddColumns(CalriLixConfiguration.Section.DefaultColumns, true);
            AddColumns(CalriLixConfiguration.Section.CustomerColumns,
                        false);
            CalriLixElementCollection columns = 
                CalriLixConfiguration.Section.StartUpColumns;
            for (int i = 0; i < columns.Count; ++i)
            {
                // Only names found among the loaded columns are watched and unknown names are
                // ignored; the Order set here is provisional.
                c = GetByName(columns[i].Key, false);
                if (c != null)
                {
                    c.IsWatching = true;
                    c.Order = i;
                    int width = 0;
                    // The StartUpColumns value holds the width; a non-integer falls back to
                    // Column.DefaultWidth.
                    if (int.TryParse(columns[i].Value.Trim(), out width))
                    {
                        c.Width = width;
                    }
                    else
                    {
                        c.Width = Column.DefaultWidth;
                    }
                    SuspendColumns.Remove(c);
                    WatchColumns.Add(c);
                }
            }
            // Renumbers so that Order matches list position even when startup names were skipped.
            // Example: entries A, unknown, C give A=0 and C=1.
            for (int i = 0; i < WatchColumns.Count; ++i)
            {
                WatchColumns[i].Order = i;
            }
        }
        public void Save()
        {
            int i;
            string str = null;

            // Remove all column in config
            CalriLixConfiguration.Section.DefaultColumns.RemoveAll();
            CalriLixConfiguration.Section.CustomerColumns.RemoveAll();

            // Save column item into config
            SaveColumn(SuspendColumns);
            SaveColumn(WatchColumns);
            
            // Update start up columns
            CalriLixConfiguration.Section.StartUpColumns.RemoveAll();
            // Records the watched columns in their current list order, with the width as the
            // value, which Init reads back.
            for (i = 0; i < WatchColumns.Count; ++i)
            {
                str = string.Format("{0}", WatchColumns[i].Width);
                CalriLixConfiguration.Section.StartUpColumns.Add(
                    WatchColumns[i].Name, 
                    str);
            }
            CalriLixConfiguration.Save();
        }
        private Column GetByName(string name, bool isInWatchColumn)
        {
            List<Column> columns = null;
            columns = SuspendColumns;
            if (isInWatchColumn)
            {
                columns = WatchColumns;
            }
            for (int i = 0; i < columns.Count; ++i)
            {
                if (columns[i].Name == name)
                {
                    return columns[i];
                }
            }
            return null;
        }
        /// <summary>
        /// A watched column wins over a suspended one with the same name; returns null when neither
        /// list has it.
        /// </summary>
        public Column GetByName(string name)
        {
            Column c = null;
            c = GetByName(name, true);
            if (c == null)
            {
                c = GetByName(name, false);
            }
            return c;
        }
        private Column GetByOid(string oid, bool isInWatchColumn)
        {
            List<Column> columns = null;
            columns = SuspendColumns;
            if (isInWatchColumn)
            {
                columns = WatchColumns;
            }
            for (int i = 0; i < columns.Count; ++i)
            {
                if (columns[i].Oids.Contains(oid))
                {
                    return columns[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first column whose OID list contains the OID, searching watched columns
        /// first; null if none does.
        /// </summary>
        public Column GetByOid(string oid)
        {
            Column c = null;
            c = GetByOid(oid, true);
            if (c == null)
            {
                c = GetByOid(oid, false);
            }
            return c;
        }
        /// <summary>
        /// Appends the column to the end of the watch list, so its Order becomes the new last
        /// index. List.Remove does nothing if the column was not suspended.
        /// </summary>
        public void AddColumnToWatch(Column column)
        {
            SuspendColumns.Remove(column);
            column.IsWatching = true;
            column.Order = WatchColumns.Count;
            WatchColumns.Add(column);
        }
        public void RemoveColumnFromWatch(Column column)
        {
            WatchColumns.Remove(column);
            column.IsWatching = false;
            column.Order = -1;
            SuspendColumns.Add(column);
            // Closes the gap left by the removed column. Example: removing B from A, B, C leaves
            // A=0 and C=1.
            for (int i = 0; i < WatchColumns.Count; ++i)
            {
                WatchColumns[i].Order = i;
            }
        }
        public static bool IsValidOid(string oid)
        {
            return oidRegex.IsMatch(oid);
        }
        /// <summary>
        /// Validates a comma-separated list, trimming each item. "1.2, 3.4" passes, while "1.2,,3"
        /// fails on the empty item.
        /// </summary>
        public static bool IsValidOids(string oid)
        {
            string[] oids = null;
            char[] split = { ',' };
            oids = oid.Split(split);
            for (int i = 0; i < oids.Length; ++i)
            {
                if (!oidRegex.IsMatch(oids[i].Trim()))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Replaces the column's OIDs with the trimmed comma-separated items without validating
        /// them; null input leaves the column unchanged.
        /// </summary>
        public static void SetColumnOids(string oids, ref Column column)
        {
            string[] oidArr = null;
            char[] split = {','};
            oidArr = null;
            if (oids == null || column == null)
            {
                return;
            }
            split[0] = ',';
            oidArr = oids.Split(split);
            column.Oids.Clear();
            for (int i = 0; i < oidArr.Length; ++i)
            {
                column.Oids.Add(oidArr[i].Trim());
            }
        }
        /// <summary>
        /// Value is a comma-separated OID list, and a Type of "D" (trimmed, any case) makes the
        /// column dynamic. Any invalid OID discards the whole element by returning null.
        /// </summary>
        private Column CreateColumn(CalriLixElement element)
        {
            Column col = null;
            string[] oids = null;
            char[] split = {','};
            col = new Column();
            split[0] = ',';
            oids = element.Value.Split(split);
            for (int i = 0; i < oids.Length; ++i)
            {
                if (!oidRegex.IsMatch(oids[i].Trim()))
                {
                    return null;
                }
                else
                {
                    col.Oids.Add(oids[i].Trim());
                }
            }
            col.Name = element.Key;
            col.Dynamic = (element.Type.Trim().ToUpper() == "D");
            return col;
        }
        private void AddColumns(CalriLixElementCollection ec, bool isDefault)
        {
            Column col = null;
            int count = ec.Count;
            for (int i = 0; i < count; ++i)
            {
                col = CreateColumn(ec[i]);
                if (col != null)
                {
                    col.IsDefault = isDefault;
                    SuspendColumns.Add(col);
                }
            }
        }
        private void SaveColumn(List<Column> columns)
        {
            int i;
            string values = null;
            string columnType;
            CalriLixElement e = null;
            for (i = 0; i < columns.Count; ++i)
            {
                // OIDs are joined with ", ", which CreateColumn splits and trims on reload. A
                // dynamic column is saved as Type "D" and a static one as "S".
                values = string.Join(", " , columns[i].Oids.ToArray());
                e = new CalriLixElement(columns[i].Name, values);
                if (columns[i].Dynamic)
                {
                    columnType = "D";
                }
                else
                {
                    columnType = "S";
                }
                e.Type = columnType;
                if (columns[i].IsDefault)
                {
                    CalriLixConfiguration.Section.DefaultColumns.Add(e);
                }
                else
                {
                    CalriLixConfiguration.Section.CustomerColumns.Add(e);
                }
            }
        }
    }
}
