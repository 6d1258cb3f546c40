/*
 * Gives a sub-item a typed payload that falls back to its parent item's Data when none is set on
 * it. SortData resolves the comparison value in the same order as the item class: ProvideData,
 * then FormatData, then the raw Data.
 */
using System;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class DataListViewSubItem<T> : ListViewItem.ListViewSubItem, IDataListViewItem
    {
        public T Data
        {
            get
            {
                // Inheriting the parent's value lets every cell in a row sort on the row's object
                // unless it is given its own.
                if (this._data == null && this.Parent != null && this.Parent.Data != null && this.Parent.Data != null)
                {
                    return this.Parent.Data;
                }

                // Without a parent or own value this yields default(T), which is zero rather than
                // null for value types.
                return this._data == null ? default(T) : (T)this._data;
            }

            set
            {
                this._data = value;
            }
        }

        public DataListViewItem<T> Parent { get; set; }

        public object DataObject => this.Data;

        public Func<T, string> FormatData { get; set; }

        public Func<T, object> ProvideData { get; set; }

        /// <summary>
        /// The shown code only stores this delegate; other code decides when to read it.
        /// </summary>
        public Func<bool> IsVisible { get; set; }

        /// <summary>
        /// For example, a sub-item with no own data whose parent holds 7, with ProvideData = d
        /// =&gt; d + 1, sorts on 8.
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

                return this.Data;
            }
        }

        private object _data;
    }
}
