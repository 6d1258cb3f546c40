/*
 * Wraps an optional selectable in one of the listed SQL function kinds; the single-argument
 * constructor leaves Content null. Two functions are equal when they are the same object, or when
 * their Function kinds match and their Content passes the check below. Anything that is not a
 * SqlSugarFunction, including null, is unequal.
 */
using Alrivel.Menhir.Base;
using System;

namespace Alrivel.Menhir.Sql.Meta
{
    public class SqlSugarFunction : SqlSugarSelectable
    {
        public enum SqlFunctionType
        {
            Count, Distinct, Min, Max, Avg, Sum, IsNumeric, Lower, Upper, CastAsChar, CastAsInt, ExtractYear, ExtractMonth, ExtractDay, Uuid, LastIdentity
        }

        public SqlSugarFunction(SqlFunctionType type) : this(null, type)
        {
        }

        public SqlSugarFunction(ISqlSugarSelectable content, SqlFunctionType type)
        {
            Content = content;
            Function = type;
        }

        public ISqlSugarSelectable Content { get; protected internal set; }

        public SqlFunctionType Function { get; protected internal set; }

        public override int GetHashCode()
        {
            return HashCode.Combine(Function, Content);
        }

        public override bool Equals(object obj)
        {
            return Equalality(this, obj);
        }

        #region 实现强类型相等性比较

        private static bool Equalality(object obj1, object obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            var func1 = obj1 as SqlSugarFunction;
            if (func1 is null)
            {
                return false;
            }
            var func2 = obj2 as SqlSugarFunction;
            if (func2 is null)
            {
                return false;
            }
            if (func1.Function != func2.Function)
            {
                return false;
            }
            // When both contents are fields, they go through the interface-typed == comparison;
            // any other contents are compared with == on ISqlSugarSelectable.
            if (func1.Content is ISqlSugarField && func2.Content is ISqlSugarField)
            {
                return (ISqlSugarField)func1.Content == (ISqlSugarField)func2.Content;
            }
            return func1.Content == func2.Content;
        }

        #endregion
    }
}
