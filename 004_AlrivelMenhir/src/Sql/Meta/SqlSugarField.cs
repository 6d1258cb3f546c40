/*
 * Describes a column by its owning table, name, alias, SQL type and nullability, and builds
 * conditions that place the field on the left side. Between wraps its two bounds in a
 * SqlSugarValuePair, In accepts a non-empty list or a query, and each NotIn overload is a negated
 * copy of the matching In. As and Clone(CloneSettings) return shallow copies with one property
 * changed. Equality compares the Table by reference and the other column properties by value.
 */
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Query;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("Table = {Table} | Name = {Name} | Alias = {Alias}")]
    public class SqlSugarField : SqlSugarSelectable, ISqlSugarField, ICloneable
    {
        /// <summary>
        /// Options for Clone(CloneSettings). A null or empty NewName keeps the current name, and a
        /// null NewAllowNull keeps the current nullability.
        /// </summary>
        public class CloneSettings
        {
            public string NewName { get; set; }

            public bool? NewAllowNull { get; set; }
        }

        public SqlSugarField(string name, SqlSugarType type) : this(name, type, false)
        {
        }

        public SqlSugarField(string name, SqlSugarType type, bool allowNull) : this((SqlSugarTable)null, name, type, allowNull)
        {
        }

        public SqlSugarField(string name, string alias, SqlSugarType type, bool allowNull) : this(null, name, alias, type, allowNull)
        {
        }

        public SqlSugarField(SqlSugarTable table, string name, SqlSugarType type, bool allowNull) : this(table, name, null, type, allowNull)
        {
        }

        public SqlSugarField(SqlSugarTable table, string name, string alias, SqlSugarType type, bool allowNull)
        {
            Table = table;
            Name = name;
            Alias = alias;
            Type = type;
            AllowNull = allowNull;
        }

        public SqlSugarField Clone(CloneSettings settings)
        {
            // The shallow copy keeps the same Table reference, so a clone whose settings change
            // nothing still equals the original under Equalality.
            var field = (SqlSugarField)Clone();
            if (settings != null)
            {
                if (!string.IsNullOrEmpty(settings.NewName))
                {
                    field.Name = settings.NewName;
                }
                if (settings.NewAllowNull.HasValue)
                {
                    field.AllowNull = settings.NewAllowNull.Value;
                }
            }
            return field;
        }

        #region ICloneable 实现

        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region ISqlSugarField 实现

        public string Name { get; protected internal set; }

        public string Prefix { get; set; }

        public string PrefixedName { get { return Prefix + Name; } }

        public string Alias { get; set; }

        public SqlSugarTable Table { get; set; }

        public SqlSugarType Type { get; protected internal set; }

        public bool AllowNull { get; protected internal set; }

        #endregion

        #region 别名构建

        /// <summary>
        /// Alias takes part in Equalality, so the aliased copy no longer equals the original field.
        /// </summary>
        public SqlSugarField As(string alias)
        {
            var field = (SqlSugarField)Clone();
            field.Alias = alias;
            return field;
        }

        #endregion

        #region 使用 between 运算符的条件构建

        public SqlSugarCondition Between<T>(T value1, T value2)
        {
            return new SqlSugarCondition(this, new SqlSugarValuePair(value1, value2), SqlOperator.Between);
        }

        #endregion

        #region 使用 in 运算符的条件构建

        public SqlSugarCondition In<T>(IEnumerable<T> values)
        {
            // A null sequence gives null from ?. and falls back to true, and an empty one gives
            // !false. Both cases throw, so an In list is never empty. The sequence itself is
            // stored as given.
            if (!values?.Any() ?? true)
            {
                throw new ArgumentException("Values must be provided", nameof(values));
            }
            return new SqlSugarCondition(this, values, SqlOperator.In);
        }

        public SqlSugarCondition In<T>(params T[] values) where T : IEquatable<T>
        {
            // A null array skips AsEnumerable and passes null on, so it throws in the overload
            // above.
            return In(values?.AsEnumerable());
        }

        public SqlSugarCondition NotIn<T>(IEnumerable<T> values)
        {
            // Negation happens after In has validated the input, so NotIn rejects null or empty
            // lists the same way.
            return !In(values);
        }

        public SqlSugarCondition NotIn<T>(params T[] values) where T : IEquatable<T>
        {
            return !In(values);
        }

        public SqlSugarCondition In(SqlSelectSugar select)
        {
            // A null select raises ArgumentException rather than ArgumentNullException.
            if (select == null)
            {
                throw new ArgumentException("Select must be provided", nameof(select));
            }
            return new SqlSugarCondition(this, select, SqlOperator.In);
        }

        public SqlSugarCondition In(ISqlQuery query)
        {
            if (query == null)
            {
                throw new ArgumentException("Query must be provided", nameof(query));
            }
            return new SqlSugarCondition(this, query, SqlOperator.In);
        }

        public SqlSugarCondition NotIn(SqlSelectSugar select)
        {
            return !In(select);
        }

        public SqlSugarCondition NotIn(ISqlQuery query)
        {
            return !In(query);
        }

        #endregion

        #region 常用表字段构建

        /// <summary>
        /// Passes a null table, giving the all-fields marker without a table.
        /// </summary>
        public static SqlSugarAllField AllFields()
        {
            return AllTableFields(null);
        }

        public static SqlSugarAllField AllTableFields(SqlSugarTable table)
        {
            return new SqlSugarAllField(table);
        }

        #endregion

        public override int GetHashCode()
        {
            return HashCode.Combine(Table, Name, Alias, Type, AllowNull);
        }

        public override bool Equals(object obj)
        {
            return Equalality(this, obj);
        }

        public override string ToString()
        {
            // An empty alias counts as no alias. For example, Alias "" with Name "Id" returns
            // "Id".
            return !string.IsNullOrEmpty(Alias) ? Alias : Name;
        }

        #region 实现强类型相等性比较

        /// <summary>
        /// Values that are not ISqlSugarField become null after the as-cast. A field compared with
        /// a non-field object therefore returns false.
        /// </summary>
        public static bool Equalality(object obj1, object obj2)
        {
            return Equalality(obj1 as ISqlSugarField, obj2 as ISqlSugarField);
        }

        /// <summary>
        /// Two nulls count as equal, because the reference check runs first.
        /// </summary>
        public static bool Equalality(ISqlSugarField obj1, ISqlSugarField obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (obj1 == null)
            {
                return false;
            }
            if (obj2 == null)
            {
                return false;
            }
            // 如果是同一表上的列比较列属性
            return ReferenceEquals(obj1.Table, obj2.Table) &&
                   obj1.Name == obj2.Name &&
                   obj1.Alias == obj2.Alias &&
                   obj1.Type == obj2.Type &&
                   obj1.AllowNull == obj2.AllowNull;
        }

        #endregion
    }
}
