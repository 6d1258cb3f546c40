/*
 * Compares ListView rows on the text of one column, first converting both cells to a declared
 * column type when one applies. ExecuteCompare applies the sort direction and is shared with
 * derived sorters.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Null means no column is chosen yet, and Compare then treats every pair as equal.
        /// </summary>
        public int? SortColumnIndex { get; set; }

        /// <summary>
        /// Indexed by column position, so when set it needs an entry for every sortable column.
        /// </summary>
        public Type[] ColumnTypes { get; set; }

        public SortOrder Order { get; set; }

        /// <summary>
        /// This comparer ignores case when both values are strings and otherwise uses the default
        /// comparer.
        /// </summary>
        protected IComparer _objectCompare = new CaseInsensitiveComparer();

        public ListViewColumnSorter()
        {
            this.Order = SortOrder.None;
        }

        public virtual int Compare(object x, object y)
        {
            if (!this.SortColumnIndex.HasValue)
            {
                return 0;
            }

            object compareX = ((ListViewItem)x).SubItems[this.SortColumnIndex.Value].Text;
            object compareY = ((ListViewItem)y).SubItems[this.SortColumnIndex.Value].Text;

            if (this.ColumnTypes != null)
            {
                Type columnType = this.ColumnTypes[this.SortColumnIndex.Value];
                // String columns skip conversion because the text is already a string; only
                // IConvertible types can go through Convert.ChangeType.
                if (!columnType.Equals(typeof(string)) && columnType.GetInterface("IConvertible") != null)
                {
                    try
                    {
                        // Converting turns "10" and "9" into integers, so 9 sorts before 10
                        // instead of after it as text.
                        object convertedX = Convert.ChangeType(compareX, columnType);
                        object convertedY = Convert.ChangeType(compareY, columnType);
                        // Both values are assigned only after both conversions succeed, so a pair
                        // is never compared as one number and one string.
                        compareX = convertedX;
                        compareY = convertedY;
                    }
                    catch
                    {
                    }
                }
            }

            return this.ExecuteCompare(compareX, compareY);
        }

        protected int ExecuteCompare(object x, object y)
        {
            int compareResult = this._objectCompare.Compare(x, y);
            if (this.Order == SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (this.Order == SortOrder.Descending)
            {
                return -compareResult;
            }

            // With SortOrder.None every pair compares as equal, leaving the order unchanged.
            return 0;
        }
    }
}
