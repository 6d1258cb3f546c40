/*
 * Keeps a ListView sorted by the clicked column, toggling ascending and descending on repeat
 * clicks and raising Sorted after each re-sort. Compare first tries the typed SortData that
 * IDataListViewItem sub-items expose, and falls back to the base class's text and ColumnTypes
 * comparison otherwise.
 */
using System;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class DataListViewColumnSorter : ListViewColumnSorter
    {
        private ListView _listView;

        public event EventHandler Sorted;

        /// <summary>
        /// Installs itself as the list's item sorter and subscribes to column clicks, so the
        /// instance must exist before the user can sort.
        /// </summary>
        public DataListViewColumnSorter(ListView listView)
        {
            this._listView = listView;
            this._listView.ListViewItemSorter = this;
            this._listView.ColumnClick += new ColumnClickEventHandler(this.ListView_ColumnClick);
        }

        protected virtual void OnSorted(EventArgs args)
        {
            if (this.Sorted != null)
            {
                this.Sorted(this, args);
            }
        }

        public override int Compare(object x, object y)
        {
            if (!this.SortColumnIndex.HasValue)
            {
                return 0;
            }

            // A sub-item that does not implement IDataListViewItem gives null here, which sends
            // the pair down the text fallback.
            IDataListViewItem itemComparerX = ((ListViewItem)x).SubItems[this.SortColumnIndex.Value] as IDataListViewItem;
            IDataListViewItem itemComparerY = ((ListViewItem)y).SubItems[this.SortColumnIndex.Value] as IDataListViewItem;
            // Both values must be IComparable, because the comparer behind ExecuteCompare cannot
            // order arbitrary objects.
            if (itemComparerX != null && itemComparerY != null &&
                itemComparerX.SortData is IComparable && itemComparerY.SortData is IComparable)
            {
                return this.ExecuteCompare(itemComparerX.SortData, itemComparerY.SortData);
            }

            return base.Compare(x, y);
        }

        private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Comparing against a nullable index that has no value is false, so the first click on
            // any column always starts ascending.
            if (e.Column == this.SortColumnIndex)
            {
                if (this.Order == SortOrder.Ascending)
                {
                    this.Order = SortOrder.Descending;
                }
                else
                {
                    this.Order = SortOrder.Ascending;
                }
            }
            else
            {
                this.SortColumnIndex = e.Column;
                this.Order = SortOrder.Ascending;
            }

            // Sort runs only after the column and order are updated, so Compare sees the new
            // settings.
            this._listView.Sort();
            this.OnSorted(EventArgs.Empty);
        }
    }
}
