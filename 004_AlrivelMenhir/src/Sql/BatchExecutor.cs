/*
 * Sends a set of SqlSugarBase statements to the database through commands from the injected
 * IDbCommandFactory, choosing one of three strategies. The single-argument Execute picks InBlocks
 * above BlockSize statements and AllInOne otherwise. The two-argument Execute falls back to
 * OneByOne whenever the formatter's SupportedExecutions lacks the AllInOne flag. AllInOne joins
 * every rendered statement into one command, InBlocks repeats that for each slice taken from an
 * ElementTaker, and OneByOne reuses one command per statement. The input sequence is enumerated
 * several times (Count, Any, then the chosen strategy), so a lazy sequence is evaluated again on
 * each pass.
 */
using Alrivel.Menhir.Collection;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Sql.Query;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;


namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Executes a list of <see cref="SqlSugarBase"/> statements with strategy pattern. The default strategy depends on the SQL formatters capabilities
    /// and the number of given statements.
    /// </summary>
    public class BatchExecutor
    {
        /// <summary>
        /// Only a requested strategy; Execute can still replace InBlocks or AllInOne with OneByOne
        /// when the formatter lacks the AllInOne capability.
        /// </summary>
        public enum Option
        {
            OneByOne,
            InBlocks,
            AllInOne
        }
        
        /// <summary>
        /// Acts both as the threshold for choosing InBlocks and as the number of statements asked
        /// from the ElementTaker per block.
        /// </summary>
        private const int BlockSize = 500;
        private readonly IDbCommandFactory _commandFactory;
        private readonly ISqlSugarFormatter _formatter;
        private readonly bool _debugLoggingActive;
        
        public BatchExecutor(IDbCommandFactory commandFactory, ISqlSugarFormatter formatter, bool debugLoggingActive)
        {
            _commandFactory = commandFactory;
            _formatter = formatter;
            _debugLoggingActive = debugLoggingActive;
        }
        
        /// <summary>
        /// Executes a collection of <see cref="SqlSugarBase"/> using an ideal strategy.
        /// </summary>
        public void Execute(IEnumerable<SqlSugarBase> queries)
        {
            // With 500 statements the choice is AllInOne and with 501 it is InBlocks; a null
            // sequence throws here from Count, before the overload's null check is reached.
            var option = queries.Count() > BlockSize
                ? Option.InBlocks
                : Option.AllInOne;

            Execute(queries, option);
        }

        /// <summary>
        /// Executes the collection of queries against the current connection using given batch execution strategy.
        /// </summary>
        /// <param name="queries">The queries to be executed</param>
        /// <param name="option">The batch execution instruction</param>
        public void Execute(IEnumerable<SqlSugarBase> queries, Option option)
        {
            // A null or empty input returns before any command is created, so nothing is sent and
            // nothing is logged.
            if (queries == null || !queries.Any())
            {
                return;
            }

            // A flags test, so the result is true as long as the AllInOne bit is set, whatever
            // other bits SupportedExecutions carries.
            var useFomatterStrategy = (_formatter.SupportedExecutions & QueryExecutionMethods.AllInOne) ==
                                      QueryExecutionMethods.AllInOne;

            if (option == Option.AllInOne && useFomatterStrategy)
            {
                ExecuteAllInOne(queries);
            }
            else if (option == Option.InBlocks && useFomatterStrategy)
            {
                ExecuteInBlocks(queries);
            }
            else
            {
                ExecuteOneByOne(queries);
            }
        }

        /// <summary>
        /// Executes the statements in blocks of 500 to avoid exceeding the max size of statements the server can handle.
        /// </summary>
        /// <param name="queries">The queries to be executed</param>
        private void ExecuteInBlocks(IEnumerable<SqlSugarBase> queries)
        {
            var queryTaker = new ElementTaker<SqlSugarBase>(queries);
            while (queryTaker.HasElements)
            {
                // Each block becomes its own command and round trip, so one Execute call can send
                // several commands.
                ExecuteAllInOne(queryTaker.TakeNext(BlockSize));
            }
        }
        
        private void ExecuteAllInOne(IEnumerable<SqlSugarBase> queries)
        {
            using(IDbCommand command = _commandFactory.CreateCommand())
            {
                List<string> queriesStrings = new List<string>();
                
                foreach (var query in queries)
                {
                    // Only Environment.NewLine separates the statements in the final text, so any
                    // statement terminator has to come from ToSql itself.
                    queriesStrings.Add(query.ToSql(_formatter));
                    foreach (var parameter in query.CollectParameter())
                    {
                        // Parameters of every statement in the batch are added to the same
                        // command's parameter collection.
                        parameter.CreateAndAddDbParameter(command, _formatter);
                    }
                }
                command.CommandText = string.Join(Environment.NewLine, queriesStrings.ToArray());

                if (_debugLoggingActive)
                {
                    TraceLog.Debug("Executing query: {0}", command.CommandText);    
                }
                
                command.ExecuteNonQuery();
            }
        }
        
        private void ExecuteOneByOne(IEnumerable<SqlSugarBase> queries)
        {
            using(IDbCommand command = _commandFactory.CreateCommand())
            {
                foreach (var query in queries)
                {
                    // The command is reused across statements, so without this clear the
                    // parameters of earlier statements would still be attached.
                    command.Parameters.Clear();
                    foreach (var parameter in query.CollectParameter())
                    {
                        parameter.CreateAndAddDbParameter(command, _formatter);
                    }

                    if (_debugLoggingActive)
                    {
                        TraceLog.Debug("Executing query: {0}", query.ToSqlDisplay(_formatter));    
                    }
                    
                    // A create statement is rendered as several statements, and each one runs with
                    // the same parameter set already added above.
                    if (query is Structure.SqlCreateSugar)
                    {
                        foreach (var statement in query.ToSqlStatements(_formatter))
                        {
                            command.CommandText = statement;
                            command.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        command.CommandText = query.ToSql(_formatter);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
