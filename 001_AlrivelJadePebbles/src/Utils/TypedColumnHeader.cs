/*
 * Ties a column header to a data type given by its type parameter.
 */
using System;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class TypedColumnHeader<T> : ColumnHeader, ITypedColumnHeader
    {
        public virtual Type ColumnType => typeof(T);
    }
}
