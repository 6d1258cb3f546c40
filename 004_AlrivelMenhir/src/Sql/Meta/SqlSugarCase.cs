/*
 * Builds a CASE expression as a list of condition/result pairs plus an optional else result. When
 * adds a pair and returns it, so that Then can fill in the result and hand back the owning case.
 * This lets calls chain as When(...).Then(...).When(...).Then(...).Else(...).
 */
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Utils;
using System.Collections.Generic;

namespace Alrivel.Menhir.Sql.Meta
{
    public class SqlSugarCase : ISqlSugarSelectable
    {
        public string Alias { get; set; }
        internal ISqlSugarSelectable ElseCase { get; private set; }

        internal List<SqlSugarCaseWhenThen> WhenThens { get; private set; } = new List<SqlSugarCaseWhenThen>();

        public SqlSugarCaseWhenThen When(SqlSugarCondition when)
        {
            var whenDone = new SqlSugarCaseWhenThen(this, when);
            // A pair whose Then is never called keeps a null ThenSelectable.
            WhenThens.Add(whenDone);
            return whenDone;
        }

        public SqlSugarCase Else(ISqlSugarSelectable @else)
        {
            ElseCase = @else;
            return this;
        }

        #region ISqlFieldComparable Members

        public SqlSugarCase As(string alias)
        {
            // MemberwiseClone makes a shallow copy, so the copy shares the WhenThens list with the
            // original; a later When on either one shows up in both.
            var copy = (SqlSugarCase)MemberwiseClone();
            copy.Alias = alias;
            return copy;
        }

        #endregion

        #region SqlSugarCaseWhenThen

        public class SqlSugarCaseWhenThen
        {
            private readonly SqlSugarCase _case;

            public SqlSugarCaseWhenThen(SqlSugarCase @case, SqlSugarCondition @when)
            {
                _case = @case;
                WhenCondition = @when;
            }

            internal SqlSugarCondition WhenCondition { get; private set; }
            internal ISqlSugarSelectable ThenSelectable { get; private set; }

            public SqlSugarCase Then(ISqlSugarSelectable then)
            {
                ThenSelectable = then;
                return _case;
            }
        }

        #endregion
    }
}
