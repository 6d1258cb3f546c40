/*
 * Lets selectable SQL items be compared with C# operators that build SqlSugarCondition objects
 * instead of evaluating to bool. For example, column == 5 yields an Equal condition, while * and %
 * yield the two LIKE variants. Each operator first runs a type check that throws when a
 * value-typed operand cannot match the selectable's managed type. Equals and GetHashCode keep the
 * default reference behaviour.
 */
using System;

namespace Alrivel.Menhir.Sql.Meta
{
    public class SqlSugarSelectable : ISqlSugarSelectable
    {
        /// <summary>
        /// Because == and != return conditions, comparing a selectable with null through them
        /// builds a condition rather than testing for null; use ReferenceEquals for null checks.
        /// </summary>
        public static SqlSugarCondition operator ==(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.Equal);
        }
        public static SqlSugarCondition operator !=(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.NotEqual);
        }
        public static SqlSugarCondition operator <(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.LowerThan);
        }
        public static SqlSugarCondition operator <=(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.LowerThanEqual);
        }
        public static SqlSugarCondition operator >(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.GreaterThan);
        }
        public static SqlSugarCondition operator >=(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.GreaterThanEqual);
        }
        public static SqlSugarCondition operator *(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.PureLike);
        }
        public static SqlSugarCondition operator %(SqlSugarSelectable selectable, object value)
        {
            ThrowOnTypeMismatch(selectable as ISqlSugarTyped, value);
            return new SqlSugarCondition(selectable, value, SqlOperator.DynamicLike);
        }

        /// <summary>
        /// Checks only when the operand implements ISqlSugarTyped and the value is not null;
        /// otherwise every value passes. The exception names the typed member, the expected managed
        /// type and the value's type.
        /// </summary>
        private static void ThrowOnTypeMismatch(ISqlSugarTyped typed, object value)
        {
            if (typed != null && value != null)
            {
                var type = value.GetType();
                var typeToCheck = typed.Type.Managed;
                if (IsMismatch(typed, value, typeToCheck))
                {
                    if (typeToCheck == typeof(Nullable<>))
                    {
                        typeToCheck = typeToCheck.UnderlyingSystemType;
                    }

                    if (IsMismatch(typed, value, typeToCheck))
                    {
                        throw new Exception(string.Format("Type of {0} {1} does not match the type of the value ({2} != {3}) or can't be converted.", nameof(ISqlSugarTyped), typed.Name, typeToCheck, type));
                    }
                }
            }
        }

        /// <summary>
        /// Reference-type values, strings included, never count as a mismatch. A value type
        /// mismatches only when it differs from the expected type and SqlSugarType.CanConvert
        /// rejects it; e.g. an int against an int type passes at once, while a long against int
        /// passes only if ConvertHelper can change it.
        /// </summary>
        private static bool IsMismatch(ISqlSugarTyped typed, object value, Type typeToCheck)
        {
            var type = value.GetType();

            return type.IsValueType && typeToCheck != type && !typed.Type.CanConvert(value);
        }

        /// <summary>
        /// Overridden alongside the operator overloads, while keeping reference equality and the
        /// matching hash code.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
