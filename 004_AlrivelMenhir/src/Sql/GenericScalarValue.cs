using System;
using System.Data.Common;


namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Holds the result of a <see cref="GenericQueryExecutor.ExecuteScalar(Alrivel.Menhir.Sql.Query.SqlSelectSugar)"/> operation.
    /// </summary>
    public class GenericScalarValue
    {
        public object ScalarValue { get; }

        public GenericScalarValue(object scalarValue)
        {
            ScalarValue = scalarValue;
        }
        
        /// <summary>
        /// Returns ScalarValues as type object.
        /// </summary>
        public object Get() => Get<object>();

        /// <summary>
        /// Returns ScalarValues as type T.
        /// </summary>
        public T Get<T>() => GenericRow.ConvertDbValue<T>(ScalarValue);

        /// <summary>
        /// Returns if ScalarValue is not null and not DBNull.
        /// </summary>
        public bool Has() => ScalarValue != null && ScalarValue != DBNull.Value;
        
        /// <summary>
        /// Returns if ScalarValue is null or contains 0.
        /// </summary>
        public bool NullOrZero() => !Has() || Get<long>() == 0;
    }
}
