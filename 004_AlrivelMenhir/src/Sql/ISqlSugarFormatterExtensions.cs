/*
 * Turns an ISqlSugarSelectable into SQL text by testing its runtime type and handing it to the
 * matching formatter method. Fields and values are always formatted in Select context. A value is
 * always treated as if compared with Equal. A type that matches none of the five checks yields
 * null instead of throwing.
 */
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;


namespace Alrivel.Menhir.Sql
{
    public static class ISqlSugarFormatterExtensions
    {
        public static string FormatSelectable(this ISqlSugarFormatter self, ISqlSugarSelectable selectable)
        {
            // The checks run in a fixed order and the first match wins.
            if (selectable is SqlSugarFunction)
            {
                return self.FormatFunction((SqlSugarFunction) selectable);
            }
            if (selectable is SqlSugarCase)
            {
                return self.FormatCase((SqlSugarCase)selectable);
            }
            if (selectable is SqlSugarField)
            {
                return self.FormatField((SqlSugarField) selectable, StatementType.Select);
            }
            if (selectable is SqlSugarQueryField)
            {
                return self.FormatQueryField((SqlSugarQueryField) selectable);
            }
            if (selectable is SqlSugarValue)
            {
                return self.FormatValueField((SqlSugarValue)selectable, StatementType.Select, SqlOperator.Equal);
            }
            return null;
        }
    }

}
