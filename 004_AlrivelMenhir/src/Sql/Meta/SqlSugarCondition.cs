/*
 * Models one SQL predicate as a left selectable, a right value and an operator, with a negation
 * flag and a name. The right value can be a plain value, a parameter, a Between pair, an In list
 * or a query, and CollectParameter gathers every parameter found among them. The &, | and !
 * operators and the implicit conversion turn conditions into SqlSugarConditionBlock chains, and
 * LikeWords uses those blocks to build a keyword search. Equality covers all five properties,
 * including Name, so renaming a condition changes whether it matches another.
 */
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Query;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Alrivel.Menhir.Sql.Meta
{
    [DebuggerDisplay("{Name} | Operator = {Operator} | HasNotFlag = {HasNotFlag}")]
    public class SqlSugarCondition : ISqlSugarConditionable, IEquatable<SqlSugarCondition>
    {
        /// <summary>
        /// Every condition built here is named "Anonym" and starts without the negation flag.
        /// Because Equals compares Name, a condition renamed afterwards no longer equals an
        /// otherwise identical anonymous one.
        /// </summary>
        public SqlSugarCondition(ISqlSugarSelectable leftValue, object rightValue, SqlOperator op)
        {
            LeftValue = leftValue;
            RightValue = rightValue;
            Operator = op;
            Name = "Anonym";
        }

        #region ISqlSugarSupportParameter 实现

        /// <summary>
        /// Only parameter objects are yielded, so a condition with plain values on both sides
        /// produces an empty sequence. The right side's parameters are also those of a Between
        /// pair, of an In list and of a subquery.
        /// </summary>
        public virtual IEnumerable<SqlSugarParameter> CollectParameter()
        {
            // The left side's parameter comes out before any parameter on the right side.
            if (LeftValue is SqlSugarParameter)
            {
                yield return (SqlSugarParameter)LeftValue;
            }
            if (RightValue is SqlSugarParameter)
            {
                yield return (SqlSugarParameter)RightValue;
            }
            else if (RightValue is SqlSugarValuePair pair)
            {
                foreach (var value in new[] { pair.Value1, pair.Value2 }.OfType<SqlSugarParameter>())
                    yield return value;
            }
            else if (RightValue is ISqlQuery query)
            {
                foreach (var parameter in query.CollectParameter())
                    yield return parameter;
            }
            else if (RightValue is System.Collections.IEnumerable values && !(RightValue is string))
            {
                foreach (var parameter in values.OfType<SqlSugarParameter>())
                    yield return parameter;
            }
        }

        #endregion

        public string Name { get; set; }

        public SqlOperator Operator { get; protected internal set; }

        public ISqlSugarSelectable LeftValue { get; protected internal set; }

        public object RightValue { get; protected internal set; }

        public bool HasNotFlag { get; protected internal set; }

        /// <summary>
        /// Static initializers run in the order they appear in the file, so this must stay above
        /// _true and _false, or both would be built with a null left side.
        /// </summary>
        private static readonly SqlSugarField _fieldOne = new SqlSugarOneField();

        /// <summary>
        /// With the constant field "1" on the left, this compares 1 = 1, and the False instance
        /// below compares 1 &lt;&gt; 1.
        /// </summary>
        private static readonly SqlSugarCondition _true = new SqlSugarCondition(_fieldOne, 1, SqlOperator.Equal) { Name = "Always-True" };

        private static readonly SqlSugarCondition _false = new SqlSugarCondition(_fieldOne, 1, SqlOperator.NotEqual) { Name = "Always-False" };

        /// <summary>
        /// These are shared static instances; ! negates a copy, so they stay as they are.
        /// </summary>
        public static SqlSugarCondition True
        {
            get { return _true; }
        }

        public static SqlSugarCondition False
        {
            get { return _false; }
        }

        #region 使用运算符进行子条件组织

        /// <summary>
        /// An empty block on the right is dropped instead of becoming an empty child. For example,
        /// cond &amp; new SqlSugarConditionBlock(And) yields an And block holding only cond.
        /// </summary>
        public static SqlSugarConditionBlock operator &(SqlSugarCondition condition1, ISqlSugarConditionable condition2)
        {
            Assertor.CheckArgumentNull(nameof(condition1), condition1);
            Assertor.CheckArgumentNull(nameof(condition2), condition2);
            if (condition2 is SqlSugarConditionBlock && ((SqlSugarConditionBlock)condition2).Conditions.Count == 0)
            {
                return new SqlSugarConditionBlock(new ISqlSugarConditionable[] { condition1 }, SqlSugarConditionBlock.ChainType.And);
            }
            return new SqlSugarConditionBlock(new ISqlSugarConditionable[] { condition1, condition2 }, SqlSugarConditionBlock.ChainType.And);
        }

        /// <summary>
        /// Behaves like &amp;, but chains with Or. An empty right block is left out, so the result
        /// is a one-entry Or block.
        /// </summary>
        public static SqlSugarConditionBlock operator |(SqlSugarCondition condition1, ISqlSugarConditionable condition2)
        {
            Assertor.CheckArgumentNull(nameof(condition1), condition1);
            Assertor.CheckArgumentNull(nameof(condition2), condition2);
            if (condition2 is SqlSugarConditionBlock && ((SqlSugarConditionBlock)condition2).Conditions.Count == 0)
            {
                return new SqlSugarConditionBlock(new ISqlSugarConditionable[] { condition1 }, SqlSugarConditionBlock.ChainType.Or);
            }
            return new SqlSugarConditionBlock(new ISqlSugarConditionable[] { condition1, condition2 }, SqlSugarConditionBlock.ChainType.Or);
        }

        /// <summary>
        /// Negation returns a copy with the flag flipped, so a shared condition such as True is
        /// left as it is; applying ! twice restores the original flag.
        /// </summary>
        public static SqlSugarCondition operator !(SqlSugarCondition condition)
        {
            Assertor.CheckArgumentNull(nameof(condition), condition);
            // MemberwiseClone is shallow, so the copy shares LeftValue and RightValue with the
            // original and keeps its Name. As a result, !True is still named "Always-True", but it
            // differs from True under Equals because HasNotFlag takes part in the comparison.
            condition = (SqlSugarCondition)condition.MemberwiseClone();
            condition.HasNotFlag = !condition.HasNotFlag;
            return condition;
        }

        /// <summary>
        /// Wraps the condition as the only entry of an And block, so a single condition can go
        /// wherever a block is expected.
        /// </summary>
        public static implicit operator SqlSugarConditionBlock(SqlSugarCondition condition)
        {
            Assertor.CheckArgumentNull(nameof(condition), condition);
            ISqlSugarConditionable[] conds = new SqlSugarCondition[] { condition };
            return new SqlSugarConditionBlock(conds, SqlSugarConditionBlock.ChainType.And);
        }

        #endregion

        #region 常见联合条件的构建

        /// <summary>
        /// Words are joined with And, and the fields within each word are joined with Or. With
        /// fields {Title, Body} and words {"a", "b"}, the result is (Title like a Or Body like a)
        /// And (Title like b Or Body like b). Null or empty words are skipped, so an empty words
        /// array yields an empty And block.
        /// </summary>
        public static SqlSugarConditionBlock LikeWords(SqlSugarField[] fields, string[] words)
        {
            Assertor.CheckArgumentNull(nameof(fields), fields);
            Assertor.CheckArgumentNull(nameof(words), words);

            // 使用and进行关键词搜索的连接
            SqlSugarConditionBlock condWords = new SqlSugarConditionBlock(SqlSugarConditionBlock.ChainType.And);
            foreach (var word in words)
            {
                SqlSugarConditionBlock condTmp = null;
                if (!string.IsNullOrEmpty(word))
                {
                    condTmp = new SqlSugarConditionBlock(SqlSugarConditionBlock.ChainType.Or);
                    foreach (var field in fields)
                    {
                        condTmp.Conditions.Add(new SqlSugarCondition(field, word, SqlOperator.DynamicLike));
                    }
                }
                // A word's Or block is added only when HasAnyCondition reports content, so an
                // empty fields array adds no child for that word.
                if (condTmp != null && condTmp.HasAnyCondition())
                {
                    condWords.Conditions.Add(condTmp);
                }
            }
            return condWords;
        }

        #endregion

        public bool Equals(SqlSugarCondition other)
        {
            if (other == null)
            {
                return false;
            }
            // Apart from Name, this uses the static object.Equals, so LeftValue and RightValue are
            // compared through their own Equals overrides. A SqlSugarField on the left is
            // therefore compared by table reference and column properties.
            return string.Equals(Name, other.Name) &&
                   Equals(HasNotFlag, other.HasNotFlag) &&
                   Equals(Operator, other.Operator) &&
                   Equals(LeftValue, other.LeftValue) &&
                   Equals(RightValue, other.RightValue);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SqlSugarCondition);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Name, HasNotFlag, Operator, LeftValue, RightValue);
        }
    }
}
