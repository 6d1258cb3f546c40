/*
 * Represents a literal value inside a query expression, with an optional alias. Comparison
 * operators build SqlSugarCondition objects with the literal on the left, after checking that
 * value-typed right operands share the literal's runtime type. Equality and hashing compare Value
 * and Alias.
 */
using System.Diagnostics;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("Value = {Value}")]
    public class SqlSugarValue : ISqlSugarSelectable
    {
        public SqlSugarValue(object value)
        {
            this.Value = value;
        }
        public object Value { get; set; }
        public string Alias { get; set; }
        /// <summary>
        /// False for a null Value, which disables the type check and makes ToString fall back to
        /// the type name.
        /// </summary>
        public bool HasValue { get { return Value != null; } }
        /// <summary>
        /// Returns a shallow copy that carries the alias, so the original keeps its own alias; the
        /// copy shares the same Value object.
        /// </summary>
        public SqlSugarValue As(string alias)
        {
            var cloned = (SqlSugarValue)Clone();
            cloned.Alias = alias;
            return cloned;
        }
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The left operand must not be null, since the type check reads HasValue on it. Because ==
        /// and != build conditions, null tests need ReferenceEquals.
        /// </summary>
        public static SqlSugarCondition operator ==(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.Equal);
        }
        public static SqlSugarCondition operator !=(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.NotEqual);
        }
        public static SqlSugarCondition operator <(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.LowerThan);
        }
        public static SqlSugarCondition operator <=(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.LowerThanEqual);
        }
        public static SqlSugarCondition operator >(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.GreaterThan);
        }
        public static SqlSugarCondition operator >=(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.GreaterThanEqual);
        }
        public static SqlSugarCondition operator *(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.PureLike);
        }
        public static SqlSugarCondition operator %(SqlSugarValue value1, object value2)
        {
            ThrowOnTypeMismatch(value1, value2);
            return new SqlSugarCondition(value1, value2, SqlOperator.DynamicLike);
        }

        /// <summary>
        /// Compares runtime types exactly, without conversion. SqlSugarValue(5) == 5L throws
        /// because Int32 differs from Int64, while a string or other reference-type right operand,
        /// or a null on either side, is never checked.
        /// </summary>
        private static void ThrowOnTypeMismatch(SqlSugarValue value1, object value2)
        {
            if (value1.HasValue && value2 != null)
            {
                var type1 = value1.Value.GetType();
                var type2 = value2.GetType();

                if (type2.IsValueType && type1 != type2)
                {
                    throw new System.Exception($"Type of SqlValue {value1.Value} does not match the type of the value ({type1} != {type2})  ");
                }
            }
        }

        /// <summary>
        /// Hashes the same pair that Equalality compares, so equal values share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Value, Alias);
        }
        public override bool Equals(object obj)
        {
            return Equalality(this, obj);
        }
        public override string ToString()
        {
            if (!HasValue)
            {
                return base.ToString();
            }

            return Value.ToString();
        }
        public static bool Equalality(object obj1, object obj2)
        {
            return Equalality(obj1 as SqlSugarValue, obj2 as SqlSugarValue);
        }
        /// <summary>
        /// Values are compared with object.Equals, so boxed 5 and 5L differ, and aliases with
        /// ordinal string equality, so a null Alias equals only null.
        /// </summary>
        public static bool Equalality(SqlSugarValue obj1, SqlSugarValue obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (obj1 is null)
            {
                return false;
            }
            if (obj2 is null)
            {
                return false;
            }

            return object.Equals(obj1.Value, obj2.Value) && obj1.Alias == obj2.Alias;
        }
    }
}
