/*
 * Lets list view columns declare a type, and items expose data and sort values.
 */
using System;

namespace Alrivel.Jade.Pebbles.Utils {
    public interface ITypedColumnHeader {
        Type ColumnType { get; }
    }

    public interface IDataListViewItem {
        object DataObject { get; }
        object SortData { get; }
    }
}
