/*
 * Gives a ListViewItem a typed payload and derives the value the column sorter compares. SortData
 * prefers ProvideData's result, then FormatData's string, and finally the raw Data.
 */
using System;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class DataListViewItem<T> : ListViewItem, IDataListViewItem
    {
        public T Data { get; set; }

        public object DataObject => this.Data;

        public Func<T, string> FormatData { get; set; }

        public Func<T, object> ProvideData { get; set; }

        /// <summary>
        /// For example, with Data = 5 and ProvideData = d =&gt; d * 10, the sort value is 50;
        /// without ProvideData but with FormatData = d =&gt; "v" + d, it is "v5".
        /// </summary>
        public object SortData
        {
            get
            {
                if (this.Data != null)
                {
                    if (this.ProvideData != null)
                    {
                        object provide = this.ProvideData(this.Data);
                        if (provide != null)
                        {
                            return provide;
                        }
                    }

                    if (this.FormatData != null)
                    {
                        object format = this.FormatData(this.Data);
                        if (format != null)
                        {
                            return format;
                        }
                    }
                }

                // Reached when Data is null or both delegates are absent or return null, so a null
                // Data sorts as null.
                return this.Data;
            }
        }
    }
}
