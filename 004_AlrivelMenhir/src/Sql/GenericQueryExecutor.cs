using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Sql.Query;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Defines a Sql query executor as a replacement for the default DbCommand.Execute* operations. Use its methods to run Sql queries within a SqlSugar context.
    /// </summary>
    public class GenericQueryExecutor
    {
        private readonly IDbCommandFactory _commandFactory;
        private readonly ISqlSugarFormatter _formatter;
        private readonly bool _debugLoggingActive;

        public GenericQueryExecutor(IGenericDbSpecification connectionSpec, bool debugLoggingActive = false)
            : this(new GenericDbCommandCreator(connectionSpec), connectionSpec.SugarFormatter, debugLoggingActive)
        {
        }

        public GenericQueryExecutor(DbConnection connection, DbTransaction transaction, ISqlSugarFormatter formatter, bool debugLoggingActive = false)
            : this(new GenericDbCommandCreator(connection, transaction), formatter, debugLoggingActive)
        {
        }
        
        public GenericQueryExecutor(IDbCommandFactory commandFactory, ISqlSugarFormatter formatter, bool debugLoggingActive = false)
        {
            _commandFactory = commandFactory;
            _formatter = formatter;
            _debugLoggingActive = debugLoggingActive;
        }

        /// <summary>
        /// The caller owns the returned command and must dispose it. Parameters are added before
        /// the text is set. Logging uses the display form.
        /// </summary>
        private DbCommand Prepare(SqlSugarBase query)
        {
            DbCommand command = _commandFactory.CreateCommand();
            foreach (var parameter in query.CollectParameter())
            {
                parameter.CreateAndAddDbParameter(command, _formatter);    
            }

            command.CommandText = query.ToSql(_formatter);

            if (_debugLoggingActive)
            {
                TraceLog.Debug("Executing query: {0}", query.ToSqlDisplay(_formatter));    
            }
            
            return command;
        }
        
        /// <summary>
        /// Executes a non query command for a Sql query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The result of the operation in number of affected rows.</returns>
        public int ExecuteNonQuery(SqlSugarBase query)
        {
            using (DbCommand command = Prepare(query))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Executes a scalar command for a Sql query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The result of the operation in the first row's first column.</returns>
        public T ExecuteScalar<T>(SqlSelectSugar query)
        {
            using (DbCommand command = Prepare(query))
            {
                // DBNull gives default(T). A null result, from an empty result set, fails the `is`
                // checks and also gives default(T).
                return GenericRow.ConvertDbValue<T>(command.ExecuteScalar());
            }
        }
        
        /// <summary>
        /// Executes a scalar command for a Sql query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The result of the operation in the first row's first column.</returns>
        public GenericScalarValue ExecuteScalar(SqlSelectSugar query)
        {
            return new GenericScalarValue(ExecuteScalar<object>(query));
        }

        /// <summary>
        /// Executes a reader command for a Sql query and returns its rows.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        public IEnumerable<GenericRow> ExecuteReader(SqlSelectSugar query)
        {
            // A Limit of null leaves the comparison false, so the Default behavior is kept.
            CommandBehavior behavior = CommandBehavior.Default;

            // Tune behavior for single-row readers
            uint? limit = query.Options.Limit;
            if (limit <= 1)
            {
                behavior = CommandBehavior.SingleRow;
            }

            // This is an iterator, so the command is prepared and run only on the first MoveNext.
            // The reader and command stay open until the enumeration finishes or is disposed.
            using (DbCommand command = Prepare(query))
            using (DbDataReader reader = command.ExecuteReader(behavior))
            {
                // A closed reader, no columns, or no rows all give an empty sequence.
                if (reader.IsClosed || reader.FieldCount == 0 || !reader.HasRows)
                {
                    yield break;
                }

                // Every row from this reader shares one column-name list.
                GenericColumnDefinition columnDefinition = new GenericColumnDefinition();

                for (int i = 0; i < reader.FieldCount; i++)
                {
                    columnDefinition.Columns.Add(reader.GetName(i));
                }

                while (reader.Read())
                {
                    GenericRow row = new GenericRow(columnDefinition);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row.Values.Add(reader.GetValue(i));
                    }
                    yield return row;
                }
            }
            
            yield break;
        }

    }
}
