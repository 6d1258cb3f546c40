using Alrivel.Menhir.Sql.Meta;
using System.Collections.Generic;

namespace Alrivel.Menhir.Sql.Query
{
    /// <summary>
    /// Paging and distinct settings that the dialect formatter reads when writing the select
    /// header, footer and post-processing.
    /// </summary>
    public class SqlSelectSugarOptions
    {
        /// <summary>
        /// Gets or sets the row count limit
        /// <para>Null if no limit</para>
        /// </summary>
        public uint? Limit { get; set; }
        /// <summary>
        /// Gets or sets the row inclusive offset from
        /// which to return the query results
        /// <para>Null if no offset</para>
        /// </summary>
        public uint? Offset { get; set; }
        /// <summary>
        /// Gets or sets a value indicating a distinct select from the database
        /// </summary>
        public bool Distinct { get; set; }

        /// <summary>
        /// Ordering used only when an offset is set and the query has no OrderBy of its own; see
        /// GetOrderbysToProcess.
        /// </summary>
        protected List<SqlSugarOrder> _offsetOrderBys = new List<SqlSugarOrder>();
        public List<SqlSugarOrder> OffsetOrderBys { get { return _offsetOrderBys; } }

        public SqlSelectSugarOptions OffsetOrderBy(params SqlSugarField[] fields)
        {
            // Each field is ordered ascending; passing a null array throws in the overload below.
            return OffsetOrderBy(fields, OrderDirection.Ascending);
        }

        public SqlSelectSugarOptions OffsetOrderBy(SqlSugarField[] fields, OrderDirection direction)
        {
            // Null fields are added as they are, with no filtering, unlike SqlSelectSugar.OrderBy.
            foreach (var f in fields)
                _offsetOrderBys.Add(new SqlSugarOrder(f, direction));

            return this;
        }

        public SqlSelectSugarOptions OffsetOrderBy(SqlSugarOrder order)
        {
            _offsetOrderBys.Add(order);
            return this;
        }

        public SqlSelectSugarOptions OffsetOrderBy(params SqlSugarOrder[] orders)
        {
            // Appends to any orders already present; nothing clears earlier entries.
            _offsetOrderBys.AddRange(orders);
            return this;
        }

        public SqlSelectSugarOptions OffsetOrderBy(List<SqlSugarOrder> orders)
        {
            _offsetOrderBys.AddRange(orders);
            return this;
        }
    }
}
