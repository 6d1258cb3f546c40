using Alrivel.Menhir.Sql.Meta;
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Query
{
    [DebuggerDisplay("Field = {Field.Name} | Direction = {Direction}")]
    public class SqlSugarOrder
    {
        /// <summary>
        /// Gets the order field
        /// </summary>
        public SqlSugarField Field { get; protected set; }

        /// <summary>
        /// Gets the order direction - ascending or descending
        /// </summary>
        public OrderDirection Direction { get; protected set; }

        /// <summary>
        /// Creates an instance of SqlOrder
        /// <para>Default order direction is ascending</para>
        /// </summary>
        /// <param name="field">Field by which to order</param>
        public SqlSugarOrder(SqlSugarField field)
            : this(field, OrderDirection.Ascending)
        {

        }

        /// <summary>
        /// Creates an instance of SqlOrder
        /// </summary>
        /// <param name="field">Field by which to order</param>
        /// <param name="direction">Ascending or descending</param>
        public SqlSugarOrder(SqlSugarField field, OrderDirection direction)
        {
            Field = field;
            Direction = direction;
        }

        /// <summary>
        /// Translates the direction value into a corresponding SQL order key word
        /// </summary>
        /// <returns>SQL keyword</returns>
        public string DirectionToSql()
        {
            // Any value other than Ascending is rendered as "desc".
            return (Direction == OrderDirection.Ascending ? "asc" : "desc");
        }
    }
}
