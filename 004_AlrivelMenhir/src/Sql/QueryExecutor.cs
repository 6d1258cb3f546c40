using System;
using System.Collections.Generic;
using System.Data.Common;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Creates commands for a connection and an optional transaction.
    /// </summary>
    public class GenericDbCommandCreator : IDbCommandFactory
    {
        private readonly DbConnection _connection;
        private readonly DbTransaction _transaction;

        public GenericDbCommandCreator(DbConnection connection, DbTransaction transaction = null)
        {
            _connection = connection;
            _transaction = transaction;
        }

        public GenericDbCommandCreator(IGenericDbSpecification dbSpec)
            : this(dbSpec.Connection, dbSpec.Transation)
        {
            
        }

        /// <summary>
        /// Every command is bound to the shared connection and to the transaction, which may be
        /// null.
        /// </summary>
        public DbCommand CreateCommand()
        {
            DbCommand command = _connection.CreateCommand();
            command.Transaction = _transaction;
            return command;
        }
    }
        
    /// <summary>
    /// Holds the column names of a <see cref="GenericQueryExecutor.ExecuteReader(Alrivel.Menhir.Sql.Query.SqlSelectSugar)"/> operation.
    /// </summary>
    public class GenericColumnDefinition
    {
        public GenericColumnDefinition()
        {
            Columns = new List<string>();
        }

        /// <summary>
        /// The defined columns returned by the result.
        /// </summary>
        public List<string> Columns { get; private set; }
    }
    
    /// <summary>
    /// Holds query result data retrieved from a <see cref="GenericQueryExecutor.ExecuteReader(Alrivel.Menhir.Sql.Query.SqlSelectSugar)"/> operation.
    /// </summary>
    public class GenericRow
    {
        public GenericRow(GenericColumnDefinition columnDefinition)
        {
            ColumnDefinition = columnDefinition;
            Values = new List<object>();
        }
        
        /// <summary>
        /// The definition that describes the columns of the row.
        /// </summary>
        public GenericColumnDefinition ColumnDefinition { get; private set; }
        public List<object> Values { get; private set; }

        /// <summary>
        /// Returns the value by column name as type Object.
        /// </summary>
        public object Get(string name) => Get<object>(name);

        /// <summary>
        /// Returns the value by column name as type T.
        /// </summary>
        public T Get<T>(string name)
        {
            // Column lookup is exact and case-sensitive, and it returns the first duplicate name.
            int index = ColumnDefinition.Columns.IndexOf(name);
            if (index < 0)
            {
                throw new Exception($"Could not find column '{name}' in column definitions");
            }

            return ConvertDbValue<T>(Values[index]);
        }
        
        /// <summary>
        /// Sets a value for a column.
        /// </summary>
        public void Set(string name, string value, int maxLength)
        {
            Set(name, StringHelper.Crop(value, maxLength, false));
        }
        
        /// <summary>
        /// Sets a value for a column.
        /// </summary>
        public void Set(string name, object value)
        {
            // An unknown column gives index -1, and Values[-1] throws ArgumentOutOfRangeException.
            int index = ColumnDefinition.Columns.IndexOf(name);
            Values[index] = value;
        }
        
        /// <summary>
        /// DBNull gives default(T), and a value already of type T is returned as is. An
        /// IConvertible value goes through Convert.ChangeType, which can throw for an invalid cast
        /// or format. Anything else gives default(T).
        /// </summary>
        internal static T ConvertDbValue<T>(object value)
        {
            if (value is DBNull)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T) value;
            }
            if (value is IConvertible)
            {
                return (T) System.Convert.ChangeType(value, typeof (T));
            }
            return default(T);
        }
    }
}
