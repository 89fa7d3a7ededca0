/*
 * Describes one grid column: its display name, the one or more OIDs whose values fill it, its
 * width and its position among watched columns. A new column starts dynamic, unwatched and
 * non-default, with Order -1 and the default width of 100. The two static comparers fit
 * List<Column>.Sort(Comparison<Column>) and place a null column before any non-null one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalriLix.Cobramon
{
    internal class Column
    {
        public Column()
        {
            Name = "";
            Oids = new List<string>();
            Dynamic = true;
            Width = DefaultWidth;
            IsWatching = false;
            // -1 marks a column outside the watched set; OidManager numbers watched columns 0, 1,
            // 2 in display order.
            Order = -1;
            IsDefault = false;
            SortByInteger = false;
        }
        public string Name { get; set; }
        public List<string> Oids { get; set; }
        public bool Dynamic { get; set; }
        public int Width { get; set; }
        public bool IsWatching { get; set; }
        public int Order { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// DiscoManager recomputes this on each polled change. It is true only for single-OID
        /// columns whose latest variable type is 2, 'G', 'F' or 'A'.
        /// </summary>
        public bool SortByInteger { get; set; }
        public static readonly int DefaultWidth = 100;
        public static int CompareByOrder(Column x, Column y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    // Ties on Order return 0, so equal orders keep no defined relative position
                    // under List.Sort.
                    if (x.Order > y.Order) return 1;
                    else if (x.Order < y.Order) return -1;
                    else return 0;
                }
            }
        }
        public static int CompareByName(Column x, Column y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    string xn = x.Name;
                    string yn = y.Name;
                    // Uses culture-sensitive string comparison on the names.
                    return xn.CompareTo(yn);
                }
            }
        }
    }
}
