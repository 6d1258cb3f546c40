/*
 * Offers fluent wrappers that turn any ISqlSugarSelectable into a SqlSugarFunction. Each method
 * does only one thing: it pairs the given expression with one SqlFunctionType and returns the new
 * object. No SQL text is produced here. A formatter later renders the wrapper, for example through
 * FormatFunction. The wrapped expression is stored as passed, so an aggregate and a scalar
 * function are built the same way and differ only in the type tag they carry.
 */
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql
{
    

    public static class ISqlSugarSelectableExtensions
    {
        /// <summary>
        /// Example: applied to a field, this yields a function object of type Count whose argument
        /// is that field; the text written for it is left to the formatter.
        /// </summary>
        public static SqlSugarFunction Count(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Count);
        }
        
        public static SqlSugarFunction Avg(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Avg);
        }
        
        /// <summary>
        /// Distinct is modelled as one more function type around the expression, not as a separate
        /// query option.
        /// </summary>
        public static SqlSugarFunction Distinct(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Distinct);
        }
        
        public static SqlSugarFunction Max(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Max);
        }
        
        public static SqlSugarFunction Min(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Min);
        }
        
        public static SqlSugarFunction Sum(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Sum);
        }
        
        public static SqlSugarFunction IsNumeric(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.IsNumeric);
        }
        
        public static SqlSugarFunction Lower(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Lower);
        }
        
        public static SqlSugarFunction Upper(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.Upper);
        }
        
        /// <summary>
        /// Both cast helpers record only the target kind; the concrete SQL type name depends on the
        /// formatter.
        /// </summary>
        public static SqlSugarFunction CastAsChar(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.CastAsChar);
        }
        
        public static SqlSugarFunction CastAsInt(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.CastAsInt);
        }
        
        /// <summary>
        /// The three Extract helpers differ only in which date part tag they record.
        /// </summary>
        public static SqlSugarFunction ExtractYear(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.ExtractYear);
        }
        
        public static SqlSugarFunction ExtractMonth(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.ExtractMonth);
        }
        
        public static SqlSugarFunction ExtractDay(this ISqlSugarSelectable self)
        {
            return new SqlSugarFunction(self, SqlSugarFunction.SqlFunctionType.ExtractDay);
        }
    }
}
