/*
 * Holds two arbitrary values as one mutable pair; neither value is checked or converted when set.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("ValuePair -> {Value1}, {Value2}")]
    public class SqlSugarValuePair
    {
        public SqlSugarValuePair(object value1, object value2)
        {
            this.Value1 = value1;
            this.Value2 = value2;
        }

        public object Value1 { get; set; }
        public object Value2 { get; set; }
    }
}
