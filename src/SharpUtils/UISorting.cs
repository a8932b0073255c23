/*
 * Compares ListView rows for sorting by one chosen column, reading that column's cell text as a
 * string, a decimal integer or a hex number, according to the type registered for the column.
 * Callers register column types with RegisterIndex, pick the column with SetColumn and set the
 * direction with SetAscending or the ascending field before Compare is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SharpUtils
{
    class UISorting : IComparer
    {
        /// <summary>
        /// Index of the sorted column and also the subitem index read from each row; zero until
        /// SetColumn is called.
        /// </summary>
        int column;

        public bool ascending = true;

        public enum ColumnType
        {
            COL_STRING,
            COL_INTEGER,
            COL_HEXINTEGER
        }

        Dictionary<int, ColumnType> columns;

        private static System.Collections.Comparer defaultComparer =
                            new System.Collections.Comparer(Application.CurrentCulture);

        public UISorting()
        {
            columns = new Dictionary<int, ColumnType>();
        }

        /// <summary>
        /// A second registration for the same index is ignored, so the first type stays.
        /// </summary>
        public void RegisterIndex(int Id, ColumnType type)
        {
            if (!columns.ContainsKey(Id))
                columns.Add(Id, type);
        }

        public void SetColumn(int Id)
        {
            // The index is checked against how many columns are registered, not against the keys:
            // with types for columns 0, 1 and 2, SetColumn(3) falls back to column 0.
            if (Id < columns.Count)
                column = Id;
            else
                column = 0;
        }

        public void SetAscending(bool asc)
        {
            ascending = asc;
        }

        public int Compare(object x, object y)
        {
            // Descending order comes from swapping the two rows before comparing.
            if (ascending == false)
            {
                object tmp = x;
                x = y;
                y = tmp;
            }

            // A column with no registered type is sorted as text.
            ColumnType type = ColumnType.COL_STRING;
            if (columns.ContainsKey(column))
                columns.TryGetValue(column, out type);

            switch(type)
            {
                case ColumnType.COL_STRING:
                    if (x.GetType() == typeof(ListViewItem))
                        return string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);
                    break;
                case ColumnType.COL_INTEGER:
                    if (x.GetType() == typeof(ListViewItem))
                        return defaultComparer.Compare(Convert.ToInt32(((ListViewItem)x).SubItems[column].Text), Convert.ToInt32(((ListViewItem)y).SubItems[column].Text));

                    break;
                case ColumnType.COL_HEXINTEGER:
                    // Cells such as "[0x1A]" have no leading zeros, so the longer text is the larger
                    // number; texts of one length compare by their character codes.
                    if (x.GetType() == typeof(ListViewItem))
                    {
                        string hexX = ConvertToHex(((ListViewItem)x).SubItems[column].Text), hexY = ConvertToHex(((ListViewItem)y).SubItems[column].Text);
                        return hexX.Length != hexY.Length ? hexX.Length.CompareTo(hexY.Length) : defaultComparer.Compare(hexX, hexY);
                    }

                    break;
            }
            // Rows that are not ListViewItem objects compare as equal.
            return 0;

        }

        /// <summary>
        /// Turns each character into at least two lowercase hex digits of its code, e.g. "A1" gives
        /// "4131", so hex texts of one length sort by their character codes.
        /// </summary>
        string ConvertToHex(string asciiString)
        {
            string hex = "";
            foreach (char c in asciiString)
            {
                hex += String.Format("{0:x2}", (int)c);
            }
            return hex;
        }
    }

}
