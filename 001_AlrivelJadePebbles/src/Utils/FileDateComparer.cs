/*
 * Orders file paths by last write time, reversing the result when Order is Descending.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class FileDateComparer : IComparer, IComparer<string>
    {
        public SortOrder Order { get; set; }

        public FileDateComparer(SortOrder order)
        {
            this.Order = order;
        }

        public virtual int Compare(object x, object y)
        {
            // Anything that is not a string becomes null and therefore compares as equal.
            return this.Compare(x as string, y as string);
        }

        public virtual int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                // A null path compares as equal to anything, so it never moves relative to other
                // entries.
                return 0;
            }

            FileInfo fx = new FileInfo(x);
            FileInfo fy = new FileInfo(y);
            // If either file is missing, the pair is treated as equal rather than ordered.
            if (fx.Exists && fy.Exists)
            {
                int compareResult = fx.LastWriteTime.CompareTo(fy.LastWriteTime);
                return this.Order == SortOrder.Descending ? -compareResult : compareResult;
            }

            return 0;
        }
    }
}
