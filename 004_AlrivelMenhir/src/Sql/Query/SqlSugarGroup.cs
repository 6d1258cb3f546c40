using Alrivel.Menhir.Sql.Meta;
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Query
{
    /// <summary>
    /// The debugger display dereferences Field, so a null field shows an evaluation error in the
    /// debugger.
    /// </summary>
    [DebuggerDisplay("Field = {Field.Name}")]
    public class SqlSugarGroup
    {
        /// <summary>
        /// Gets the field of the group
        /// </summary>
        public SqlSugarField Field { get; protected set; }

        /// <summary>
        /// Creates an instance of SqlGroup
        /// </summary>
        /// <param name="field">Field of the group</param>
        public SqlSugarGroup(SqlSugarField field)
        {
            // May be null when created directly; the builder itself only creates groups for
            // non-null fields.
            Field = field;
        }
    }
}
