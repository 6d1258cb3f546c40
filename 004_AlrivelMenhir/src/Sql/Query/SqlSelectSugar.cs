using System.Collections.Generic;

using Alrivel.Menhir.Sql.Meta;

using System;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.Sql.Query
{
    /// <summary>
    /// The SELECT statement is used to select data from a database
    /// </summary>
    public class SqlSelectSugar : SqlSugarBase, ICloneable
    {
        /// <summary>
        /// Created by the first Where(SqlSugarCondition[]) call and registered in _wheres once;
        /// later plain conditions are appended to this same block, so they all end up in one And
        /// chain.
        /// </summary>
        private SqlSugarConditionBlock _defaultWhereBlock;
        /// <summary>
        /// Plays the same role for Having(SqlSugarCondition[]): one And block, added to _havings on
        /// first use and extended afterwards.
        /// </summary>
        private SqlSugarConditionBlock _defaultHavingBlock;

        /// <summary>
        /// Gets or sets a value indicating a distinct select from the database
        /// </summary>
        public bool Distinct { get { return _selectOptions.Distinct; } set { _selectOptions.Distinct = value; } }

        /// <summary>
        /// Gets the elements to be selected
        /// </summary>
        public List<ISqlSugarSelectable> Selects { get { return _selects; } }

        /// <summary>
        /// Gets the elements from which to select
        /// </summary>
        public List<ISqlSugarFromable> Froms { get { return _froms; } }

        /// <summary>
        /// Gets the elements to insert into
        /// </summary>
        public List<SqlSugarTable> Intos { get { return _intos; } }

        /// <summary>
        /// Gets the joinings
        /// </summary>
        public List<SqlSugarJoin> Joins { get { return _joins; } }

        /// <summary>
        /// Gets the where conditions
        /// </summary>
        public List<SqlSugarConditionBlock> Wheres { get { return _wheres; } }

        /// <summary>
        /// Gets the having conditions
        /// </summary>
        public List<SqlSugarConditionBlock> Havings { get { return _havings; } }

        /// <summary>
        /// Gets the fields by which to order the query
        /// </summary>
        public List<SqlSugarOrder> OrderBys { get { return _orderbys; } }

        /// <summary>
        /// Gets the fields by which to group the query
        /// </summary>
        public List<SqlSugarGroup> GroupBys { get { return _groupbys; } }

        /// <summary>
        /// Gets the query unions
        /// <para>
        /// Only simple select statements are supported
        /// (it means there should be no FROM or WHERE clauses)
        /// </para>
        /// </summary>
        public Dictionary<SqlSelectSugar, bool> Unions { get { return _unions; } }

        /// <summary>
        /// Gets a generator options
        /// </summary>
        public SqlSelectSugarOptions Options { get { return _selectOptions; } }

        #region ISelectQuery

        /// <summary>
        /// Selects the fields and expressions to select
        /// </summary>
        /// <param name="selectable">Select expression</param>
        public SqlSelectSugar Select(params ISqlSugarSelectable[] selectable)
        {
            // A null array would make AddRange throw; the other list builders guard against that,
            // this one does not.
            _selects.AddRange(selectable);
            return this;
        }

        /// <summary>
        /// Selects all marked fields of the table defined in the select
        /// </summary>
        public SqlSelectSugar SelectAll()
        {
            return Select(SqlSugarField.AllFields());
        }

        /// <summary>
        /// Selects all marked fields of the passed table
        /// </summary>
        /// <param name="table">Source for select fields</param>
        public SqlSelectSugar SelectAll(SqlSugarTable table)
        {
            return Select(SqlSugarField.AllTableFields(table));
        }

        /// <summary>
        /// Select count(*)
        /// </summary>
        /// <returns>Query class</returns>
        public SqlSelectSugar SelectCount()
        {
            return Select(SqlSugarField.AllFields().Count());
        }

        /// <summary>
        /// Union other query to the select
        /// </summary>
        /// <param name="select">Query to be unioned</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar Union(SqlSelectSugar select)
        {
            // The query object is the dictionary key, so adding the same instance twice throws
            // ArgumentException. The value false means a plain Union.
            _unions.Add(select, false);
            return this;
        }
        /// <summary>
        /// Union All other query to the select
        /// </summary>
        /// <param name="select">Query to be unioned</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar UnionAll(SqlSelectSugar select)
        {
            // The value true makes ToSqlStatements emit "Union All"; passing an instance that is
            // already present throws here as well.
            _unions.Add(select, true);
            return this;
        }
        #endregion

        #region IFromQuery

        /// <summary>
        /// Sets a table from which to get the data
        /// </summary>
        /// <param name="tables">Table</param>
        public SqlSelectSugar From(params SqlSugarTable[] tables)
        {
            _froms.AddRange(tables);
            return this;
        }

        /// <summary>
        /// Sets a select query as a source from which to get the data
        /// </summary>
        /// <param name="query">Subquery as a source</param>
        public SqlSelectSugar From(SqlSugarQueryField query)
        {
            _froms.Add(query);
            return this;
        }
        #endregion

        #region IIntoQuery

        /// <summary>
        /// Sets a place where the results of the select will be inserted
        /// </summary>
        /// <param name="tables">Table</param>
        public SqlSelectSugar Into(params SqlSugarTable[] tables)
        {
            _intos.AddRange(tables);
            return this;
        }
        #endregion

        #region IJoinable

        /// <summary>
        /// Simple join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar Join(SqlSugarTable table, SqlSugarCondition condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.None, condition);
        }

        /// <summary>
        /// Simple join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition, use the ConditionBlocks class to create a conditions
        /// <code>SqlSugarConditionBlocks.And(new SqlSugarCondition(field, constant), new SqlSugarCondition[]{
        /// new SqlSugarCondition(field2, constant2), new SqlSugarCondition(field3, constant3...)})</code>
        /// </param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar Join(SqlSugarTable table, SqlSugarConditionBlock condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.None, condition);
        }

        /// <summary>
        /// Inner join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar InnerJoin(SqlSugarTable table, SqlSugarCondition condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.Inner, condition);
        }
        /// <summary>
        /// Inner join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition, use the ConditionBlocks class to create a conditions
        /// <code>SqlSugarConditionBlocks.And(new SqlSugarCondition(field, constant), new SqlSugarCondition[]{
        /// new SqlSugarCondition(field2, constant2), new SqlSugarCondition(field3, constant3...)})</code>
        /// </param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar InnerJoin(SqlSugarTable table, SqlSugarConditionBlock condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.Inner, condition);
        }

        /// <summary>
        /// Left join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar LeftJoin(SqlSugarTable table, SqlSugarCondition condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.Left, condition);
        }
        /// <summary>
        /// Left join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition, use the ConditionBlocks class to create a conditions
        /// <code>SqlSugarConditionBlocks.And(new SqlSugarCondition(field, constant), new SqlSugarCondition[]{
        /// new SqlSugarCondition(field2, constant2), new SqlSugarCondition(field3, constant3...)})</code>
        /// </param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar LeftJoin(SqlSugarTable table, SqlSugarConditionBlock condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.Left, condition);
        }

        /// <summary>
        /// Right join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar RightJoin(SqlSugarTable table, SqlSugarCondition condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.Right, condition);
        }
        /// <summary>
        /// Right join
        /// <para>
        /// May require a path between the current table and an existing select statement
        /// in order to properly determine the source table
        /// </para>
        /// </summary>
        /// <param name="table">Table to be joined</param>
        /// <param name="condition">Join condition, use the ConditionBlocks class to create a conditions
        /// <code>SqlSugarConditionBlocks.And(new SqlSugarCondition(field, constant), new SqlSugarCondition[]{
        /// new SqlSugarCondition(field2, constant2), new SqlSugarCondition(field3, constant3...)})</code>
        /// </param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar RightJoin(SqlSugarTable table, SqlSugarConditionBlock condition)
        {
            return Join(table, SqlSugarJoin.SqlJoinType.Right, condition);
        }

        /// <summary>
        /// Both join overloads append in call order, and ToSqlStatements writes the joins in that
        /// same order.
        /// </summary>
        private SqlSelectSugar Join(SqlSugarTable table, SqlSugarJoin.SqlJoinType joinType, SqlSugarConditionBlock condition)
        {
            var join = new SqlSugarJoin(table, joinType, condition);
            _joins.Add(join);
            return this;
        }

        /// <summary>
        /// A single condition is wrapped by SqlSugarJoin into a one-element And block, so join
        /// conditions always reach the formatter as a block.
        /// </summary>
        private SqlSelectSugar Join(SqlSugarTable table, SqlSugarJoin.SqlJoinType joinType, SqlSugarCondition condition)
        {
            //use basic And condition
            var join = new SqlSugarJoin(table, joinType, condition);
            _joins.Add(join);
            return this;
        }
        #endregion

        #region IConditionable

        /// <summary>
        /// The where condition
        /// <code>
        ///         Where(new SqlSugarCondition[]{new SqlSugarCondition(sourceExpression, SqlOperator.In, targetSelect), ...}
        /// </code>
        /// </summary>
        /// <param name="conditions">Instances of SqlCondition or SqlConditionBlock</param>
        public SqlSelectSugar Where(params ISqlSugarConditionable[] conditions)
        {
            // Dispatch is decided by the first element only. A mixed array fails inside the
            // conversion rather than at the NotSupportedException.
            if (conditions == null || conditions.Length == 0)
                return this;

            if (conditions[0] is SqlSugarCondition)
                return Where(conditions.ConvertToArray<SqlSugarCondition>());
            else if (conditions[0] is SqlSugarConditionBlock)
                return Where(conditions.ConvertToArray<SqlSugarConditionBlock>());

            throw new NotSupportedException("Only SqlSugarCondition[] or SqlSugarConditionBlock[] are supported.");
        }

        /// <summary>
        /// Delegates to HasAnyConditions from the base class. ToSqlStatements relies on it to
        /// decide whether to emit "Where" at all.
        /// </summary>
        public bool HasAnyWheres()
        {
            return HasAnyConditions(_wheres);
        }

        public bool HasAnyHavings()
        {
            return HasAnyConditions(_havings);
        }

        /// <summary>
        /// The where condition
        /// <code>
        ///         Where(new SqlSugarCondition(sourceExpression, SqlOperator.In, targetSelect));
        /// </code>
        /// </summary>
        /// <param name="conditions">Basic conditions that will be joined by the And operator</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar Where(params SqlSugarCondition[] conditions)
        {
            if (conditions == null || conditions.Length == 0)
                return this;

            // if the default and condition is not present, create one
            if (_defaultWhereBlock == null)
            {
                // The block is built from the caller's array and stored as the default before it
                // is registered, so the next call can add conditions to it without registering it
                // again.
                _defaultWhereBlock = new SqlSugarConditionBlock(conditions, SqlSugarConditionBlock.ChainType.And);
                // This resolves to the SqlSugarConditionBlock[] overload, so the default block is
                // placed in _wheres at the position of this first call.
                Where(_defaultWhereBlock);
            }
            else
                // else add the conditions to default and condition
                _defaultWhereBlock.Conditions.AddRange(conditions);
            return this;
        }

        /// <summary>
        /// The where condition
        /// </summary>
        /// <param name="conditions">SqlSugarConditionBlock representing a nested block of conditions joined by conjunction</param>
        public SqlSelectSugar Where(params SqlSugarConditionBlock[] conditions)
        {
            if (conditions == null || conditions.Length == 0)
                return this;

            _wheres.AddRange(conditions);
            return this;
        }

        /// <summary>
        /// Exists condition
        /// </summary>
        /// <returns>Select query object</returns>
        public SqlSugarCondition Exists()
        {
            // The null left side makes this a standalone EXISTS check on this query. The query is
            // referenced, not copied, so later changes to it still show up in the condition.
            return new SqlSugarCondition(null, this, SqlOperator.Exists);
        }

        /// <summary>
        /// Not exists condition
        /// </summary>
        /// <returns>Select query object</returns>
        public SqlSugarCondition NotExists()
        {
            // Negation is delegated to the condition's ! operator rather than to a separate
            // NotExists operator.
            return !Exists();
        }

        /// <summary>
        /// Having condition
        /// </summary>
        /// <param name="conditions">Basic conditions will be grouped by the And operator</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar Having(params SqlSugarCondition[] conditions)
        {
            if (conditions == null || conditions.Length == 0)
                return this;

            // if the default and condition is not present, create one
            if (_defaultHavingBlock == null)
            {
                // Same pattern as the where default block: it is created once, registered once,
                // and extended on later calls.
                _defaultHavingBlock = new SqlSugarConditionBlock(conditions, SqlSugarConditionBlock.ChainType.And);

                Having(_defaultHavingBlock);
            }
            else
                // else add the conditions to default and condition
                _defaultHavingBlock.Conditions.AddRange(conditions);
            return this;
        }

        /// <summary>
        /// Having condition
        /// </summary>
        /// <param name="conditions">SqlCondition block representing a nested block of conditions grouped by the conjunction operator</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar Having(params SqlSugarConditionBlock[] conditions)
        {
            if (conditions == null || conditions.Length == 0)
                return this;

            _havings.AddRange(conditions);
            return this;
        }
        #endregion

        #region IGroupable

        /// <summary>
        /// Group by fields
        /// </summary>
        /// <param name="fields">Field(s) by which to group</param>
        public SqlSelectSugar GroupBy(params SqlSugarField[] fields)
        {
            if (fields == null || fields.Length == 0)
                return this;
            foreach (var field in fields)
                GroupBy(field);
            return this;
        }

        /// <summary>
        /// Group by field
        /// </summary>
        /// <param name="field">Field by which to group</param>
        public SqlSelectSugar GroupBy(SqlSugarField field)
        {
            // Null fields are skipped without an error, checked through SqlSugarField.Equalality
            // rather than ==.
            if (!SqlSugarField.Equalality(field, null))
                _groupbys.Add(new SqlSugarGroup(field));
            return this;
        }

        /// <summary>
        /// Group by all selected fields with reference to tables
        /// and without aliases
        /// </summary>
        public SqlSelectSugar GroupByAll()
        {
            foreach (var select in _selects)
                if (select is SqlSugarField)
                {
                    var field = (SqlSugarField)select;
                    // Duplicates are detected with field.Equals, so fields already grouped,
                    // whether by hand or by an earlier call, are not added twice. Non-field
                    // selectables are ignored.
                    if (!_groupbys.Exists(x => field.Equals(x.Field)))
                        _groupbys.Add(new SqlSugarGroup(field));
                }
            return this;
        }
        #endregion

        #region IOrderable

        /// <summary>
        /// Order by field
        /// </summary>
        /// <param name="field">Field by which to order</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar OrderBy(SqlSugarField field)
        {
            return OrderBy(field, OrderDirection.Ascending);
        }

        /// <summary>
        /// Order by fields
        /// </summary>
        /// <param name="fields">Fields by which to order</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar OrderBy(params SqlSugarField[] fields)
        {
            if (fields == null || fields.Length == 0)
                return this;
            foreach (var field in fields)
                OrderBy(field, OrderDirection.Ascending);
            return this;
        }

        /// <summary>
        /// Order by field
        /// </summary>
        /// <param name="field">Field by which to order</param>
        /// <param name="direction">Ascending or descending</param>
        /// <returns>Select query object</returns>
        public SqlSelectSugar OrderBy(SqlSugarField field, OrderDirection direction)
        {
            // A null field is silently dropped. The SqlSugarOrder overloads below have no such
            // check.
            if (!SqlSugarField.Equalality(field, null))
                _orderbys.Add(new SqlSugarOrder(field, direction));
            return this;
        }

        /// <summary>
        /// Order by
        /// </summary>
        /// <param name="order">Order</param>
        public SqlSelectSugar OrderBy(SqlSugarOrder order)
        {
            _orderbys.Add(order);
            return this;
        }
        /// <summary>
        /// Order by
        /// </summary>
        /// <param name="orders">Orders</param>
        public SqlSelectSugar OrderBy(params SqlSugarOrder[] orders)
        {
            if (orders == null || orders.Length == 0)
                return this;
            _orderbys.AddRange(orders);
            return this;
        }
        /// <summary>
        /// Order by
        /// </summary>
        /// <param name="orders">Orders</param>
        public SqlSelectSugar OrderBy(List<SqlSugarOrder> orders)
        {
            if (orders == null || orders.Count == 0)
                return this;
            _orderbys.AddRange(orders);
            return this;
        }
        #endregion

        /// <summary>
        /// SELECT SOMEFUNCTION(fields) AS Column FROM ...
        /// </summary>
        /// <param name="name">Name to the column</param>
        public SqlSugarQueryField AsField(string name = null)
        {
            return new SqlSugarQueryField(this, name);
        }

        /// <summary>
        /// The LIMIT clause is used to specify the maximum number of rows the SELECT 
        /// statement should return
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetLimit(int value)
        {
            // Negative values are clamped to 0 before the cast, so for example -5 becomes 0
            // instead of wrapping round to 4294967291.
            Options.Limit = (uint)(value < 0 ? 0 : value);
            return this;
        }
        /// <summary>
        /// The LIMIT clause is used to specify the maximum number of rows the SELECT 
        /// statement should return.
        /// Passing a null value (or no value) is equivalent to clearing the limit.
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetLimit(int? value)
        {
            // Null clears the limit; negative values clamp to 0, the same as the non-nullable
            // overload.
            Options.Limit = value == null ? (uint?)null : (uint)(value < 0 ? 0 : value.Value);
            return this;
        }
        /// <summary>
        /// The LIMIT clause is used to specify the maximum number of rows the SELECT 
        /// statement should return
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetLimit(uint value)
        {
            Options.Limit = value;
            return this;
        }
        /// <summary>
        /// The LIMIT clause is used to specify the maximum number of rows the SELECT 
        /// statement should return.
        /// Passing a null value (or no value) is equivalent to clearing the limit.
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetLimit(uint? value)
        {
            Options.Limit = value;
            return this;
        }
        /// <summary>
        /// The OFFSET clause is used to specify the number of rows to skip before returning results
        /// from a SELECT statement. 
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetOffset(int value)
        {
            // Negative values become 0, which avoids the uint wrap-around; for example -1 would
            // otherwise become 4294967295.
            Options.Offset = (uint)(value < 0 ? 0 : value);
            return this;
        }
        /// <summary>
        /// The OFFSET clause is used to specify the number of rows to skip before returning results
        /// from a SELECT statement.
        /// Passing a null value (or no value) is equivalent to no offset.
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetOffset(int? value)
        {
            // Null removes the offset, which also disables the OffsetOrderBys fallback in
            // GetOrderbysToProcess.
            Options.Offset = value == null ? (uint?)null : (uint)(value < 0 ? 0 : value.Value);
            return this;
        }
        /// <summary>
        /// The OFFSET clause is used to specify the number of rows to skip before returning results
        /// from a SELECT statement. 
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetOffset(uint value)
        {
            Options.Offset = value;
            return this;
        }
        /// <summary>
        /// The OFFSET clause is used to specify the number of rows to skip before returning results
        /// from a SELECT statement.
        /// Passing a null value (or no value) is equivalent to no offset.
        /// </summary>
        /// <param name="value">non negative!</param>
        public SqlSelectSugar SetOffset(uint? value)
        {
            Options.Offset = value;
            return this;
        }

        /// <summary>
        /// Option to get only the unique rows
        /// </summary>
        public SqlSelectSugar SetDistinct()
        {
            Options.Distinct = true;
            return this;
        }

        /// <summary>
        /// Yields parameters in the order joins, wheres, havings, unions. Select, from and order-by
        /// items contribute none here, so this order must match the order in which placeholders
        /// appear in the rendered text.
        /// </summary>
        public override IEnumerable<SqlSugarParameter> CollectParameter()
        {
            foreach (var join in _joins)
            {
                // A join created with a null condition block would throw here.
                foreach (var item in join.Condition.CollectParameter())
                {
                    yield return item;
                }
            }
            foreach (var condition in _wheres)
            {
                foreach (var item in condition.CollectParameter())
                {
                    yield return item;
                }
            }
            foreach (var condition in _havings)
            {
                foreach (var item in condition.CollectParameter())
                {
                    yield return item;
                }
            }
            foreach (var union in _unions)
            {
                // Union parameters come after this query's own, matching the unions being appended
                // last in ToSqlStatements.
                foreach (var item in union.Key.CollectParameter())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Builds the statement with a trailing comma or separator after each item and then strips
        /// the last one. Each clause is written only when its list is non-empty.
        /// </summary>
        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            var sb = new StringBuilder();

            // Select...
            if (_selects.Count != 0)
            {
                sb.Append(formatter.FormatSelectHeader(this));
                sb.Append(' ');
                foreach (var select in _selects)
                {
                    sb.Append(formatter.FormatSelectable(select));
                    sb.Append(',');
                }
                // remove last comma
                sb.Remove(sb.Length - 1, 1);
            }

            if (_intos.Count != 0)
            {
                // SELECT ... INTO takes exactly one target; two or more is rejected at render
                // time, not when Into is called.
                if (_intos.Count != 1)
                    throw new Exception("More than one table inside the Intos is not possible.");

                sb.AppendLine();
                sb.Append("Into ");
                sb.Append(formatter.FormatFrom(_intos[0]));
            }

            // From...
            if (_froms.Count != 0)
            {
                // From table|query...
                sb.AppendLine();
                sb.Append("From ");
                foreach (var from in _froms)
                {
                    // A fromable that is neither a table nor a query field appends nothing, but
                    // still gets a comma, which leaves an empty item in the list.
                    if (from is SqlSugarTable)
                        sb.Append(formatter.FormatFrom((SqlSugarTable)from));
                    else if (from is SqlSugarQueryField)
                        sb.Append(formatter.FormatQueryField((SqlSugarQueryField)from));
                    sb.Append(',');
                }
                // remove last comma
                sb.Remove(sb.Length - 1, 1);
            }

            // Joinings..
            if (_joins.Count != 0)
            {
                //query contains JOIN
                foreach (var join in _joins)
                {
                    sb.AppendLine();
                    sb.Append(formatter.FormatJoin(join));
                }
            }

            // Where...
            if (HasAnyWheres())
            {
                // with WHERE
                sb.AppendLine();
                sb.Append("Where ");

                var newline = Environment.NewLine;
                var sep = " ";
                // Separator between where blocks, for example newline + " And ". Its length is
                // what gets removed after the loop.
                var and = newline + sep + SqlSugarConditionBlock.ChainType.And + " ";

                foreach (var cond in _wheres)
                {
                    // Empty blocks are skipped, so they add neither text nor a separator.
                    // HasAnyWheres guarantees at least one separator exists to remove.
                    if (cond.Conditions.Count != 0)
                    {
                        sb.Append(formatter.FormatConditionBlock(cond));
                        sb.Append(and);
                    }
                }
                // remove last and, or, xor
                sb.Remove(sb.Length - and.Length, and.Length);
            }

            // GroupBy
            if (_groupbys.Count != 0)
            {
                sb.AppendLine();
                sb.Append("Group By ");

                foreach (var groupby in _groupbys)
                {
                    sb.Append(formatter.FormatGroupBy(groupby));
                    sb.Append(',');
                }
                // remove last comma
                sb.Remove(sb.Length - 1, 1);
            }

            // HAVING
            if (HasAnyHavings())
            {
                sb.AppendLine();
                sb.Append("Having ");
                // Having blocks are joined by And, the same way as the where blocks.
                var havingAnd = Environment.NewLine + " " + SqlSugarConditionBlock.ChainType.And + " ";
                foreach (var cond in _havings)
                {
                    if (cond.Conditions.Count != 0)
                    {
                        sb.Append(formatter.FormatConditionBlock(cond));
                        sb.Append(havingAnd);
                    }
                }
                sb.Remove(sb.Length - havingAnd.Length, havingAnd.Length);
            }

            // Order By
            var _orderbys = GetOrderbysToProcess();
            if (_orderbys.Count != 0)
            {
                sb.AppendLine();
                sb.Append("Order By ");

                foreach (var order in _orderbys)
                {
                    sb.Append(formatter.FormatOrderBy(order));
                    sb.Append(',');
                }
                // remove last comma
                sb.Remove(sb.Length - 1, 1);
            }

            // Limit & Offset
            sb.Append(formatter.FormatSelectFooter(this));

            // The dialect may rewrite the builder in place, for example for paging or distinct,
            // before any unions are appended.
            formatter.PostFormatQuery(sb, StatementType.Select, _selectOptions);

            if (_unions.Count != 0)
            {
                // When this query rendered nothing, the first union is written without a "Union"
                // keyword, so a select made only of unions becomes a plain chain of them.
                bool and = sb.Length > 0;
                foreach (var union in _unions)
                {
                    if (and)
                    {
                        sb.AppendLine();
                        sb.Append("Union ");
                        if (union.Value)
                            sb.Append("All ");
                    }
                    else
                        and = true;

                    // The union is rendered with the same formatter, without the execute statement
                    // (this query's ends the whole), and AppendLine adds a newline that the loop
                    // below strips from the end.
                    sb.AppendLine(union.Key.ToSql(formatter, false));
                }
                while (char.IsWhiteSpace(sb[sb.Length - 1]))
                    sb.Remove(sb.Length - 1, 1);
            }

            return new[] { sb.ToString().Trim() };
        }

        /// <summary>
        /// Returns the live list, not a copy. An empty result means no Order By clause at all.
        /// </summary>
        private List<SqlSugarOrder> GetOrderbysToProcess()
        {
            if (_orderbys.Count > 0)
                return _orderbys;
            else if (_selectOptions.Offset.HasValue && _selectOptions.OffsetOrderBys.Count > 0)
                return _selectOptions.OffsetOrderBys;
            else
                return new List<SqlSugarOrder>();
        }

        /// <summary>
        /// Appends a text listing of the where and having parameters to the base display. Join and
        /// union parameters are not included in this listing.
        /// </summary>
        public override string ToSqlDisplay(ISqlSugarFormatter formatter, bool useExecuteStatement = false)
        {
            var result = base.ToSqlDisplay(formatter, useExecuteStatement);

            var parameters = new List<object>();
            parameters.AddRange(_wheres.ConvertToList<object>());
            parameters.AddRange(_havings.ConvertToList<object>());

            if (parameters.Count != 0)
                result += SqlSugarParameter.ParametersToString(SqlSugarParameter.ExtractParameters(parameters), formatter);

            return result;
        }

        /// <summary>
        /// Clones the query
        /// </summary>
        public object Clone()
        {
            // The lists, options and default blocks are copied, so clauses added to the clone or
            // the source leave the other as it is; the clauses themselves are shared.
            var clone = (SqlSelectSugar)this.MemberwiseClone();
            clone._selectOptions = new SqlSelectSugarOptions { Limit = _selectOptions.Limit, Offset = _selectOptions.Offset, Distinct = _selectOptions.Distinct }
                .OffsetOrderBy(_selectOptions.OffsetOrderBys);
            clone._selects = new List<ISqlSugarSelectable>(_selects);
            clone._froms = new List<ISqlSugarFromable>(_froms);
            clone._intos = new List<SqlSugarTable>(_intos);
            clone._joins = new List<SqlSugarJoin>(_joins);
            clone._wheres = new List<SqlSugarConditionBlock>(_wheres);
            clone._havings = new List<SqlSugarConditionBlock>(_havings);
            clone._orderbys = new List<SqlSugarOrder>(_orderbys);
            clone._groupbys = new List<SqlSugarGroup>(_groupbys);
            clone._unions = new Dictionary<SqlSelectSugar, bool>(_unions);
            if (_defaultWhereBlock != null)
            {
                clone._defaultWhereBlock = new SqlSugarConditionBlock(_defaultWhereBlock.Conditions.ToArray(), _defaultWhereBlock.Chain);
                clone._wheres[_wheres.IndexOf(_defaultWhereBlock)] = clone._defaultWhereBlock;
            }
            if (_defaultHavingBlock != null)
            {
                clone._defaultHavingBlock = new SqlSugarConditionBlock(_defaultHavingBlock.Conditions.ToArray(), _defaultHavingBlock.Chain);
                clone._havings[_havings.IndexOf(_defaultHavingBlock)] = clone._defaultHavingBlock;
            }
            return clone;
        }

        #region Members

        private SqlSelectSugarOptions _selectOptions = new SqlSelectSugarOptions();
        protected List<ISqlSugarSelectable> _selects = new List<ISqlSugarSelectable>();
        protected List<ISqlSugarFromable> _froms = new List<ISqlSugarFromable>();
        protected List<SqlSugarTable> _intos = new List<SqlSugarTable>();
        protected List<SqlSugarJoin> _joins = new List<SqlSugarJoin>();
        protected List<SqlSugarConditionBlock> _wheres = new List<SqlSugarConditionBlock>();
        protected List<SqlSugarConditionBlock> _havings = new List<SqlSugarConditionBlock>();
        protected List<SqlSugarOrder> _orderbys = new List<SqlSugarOrder>();
        protected List<SqlSugarGroup> _groupbys = new List<SqlSugarGroup>();
        protected Dictionary<SqlSelectSugar, bool> _unions = new Dictionary<SqlSelectSugar, bool>();
        #endregion
    }
}
