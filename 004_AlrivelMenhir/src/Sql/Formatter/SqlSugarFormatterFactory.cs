/*
 * Chooses an ISqlSugarFormatter from one of three inputs: a provider invariant name, the runtime
 * type name of a DbProviderFactory, or a short name resolved by reflection. Anything unrecognised
 * falls back to a new DefaultSqlSugarFormatter. Each call returns a fresh instance. The order of
 * the checks matters because some names are suffixes of others.
 */
using System;
using System.Data.Common;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Sql.Formatter
{
    public static class SqlSugarFormatterFactory
    {
        public const string NugetOracle = "Nuget.OracleClient";
        public const string NugetMySql = "Nuget.MySqlClient";

        /// <summary>
        /// Example: "Npgsql" reaches the last check and yields a PostgreSugarFormatter. The
        /// EndsWith checks are case-sensitive.
        /// </summary>
        public static ISqlSugarFormatter GetFormatter(string invariantProviderName)
        {
            if (invariantProviderName.IsSame("System.Data.SqlClient"))
                return new SqlServerSugarFormatter();
            if (invariantProviderName.EndsWith("OracleClient") || invariantProviderName.IsSame(NugetOracle))
                return new OracleSugarFormatter();
            if (invariantProviderName.EndsWith("MySqlClient") || invariantProviderName.IsSame(NugetMySql))
                return new MySqlSugarFormatter();
            if (invariantProviderName.EndsWith("SQLite"))
                return new SqliteSugarFormatter();
            if (invariantProviderName.EndsWith("Npgsql"))
                return new PostgreSugarFormatter();
            return new DefaultSqlSugarFormatter();
        }

        public static ISqlSugarFormatter GetFormatter(DbProviderFactory factory)
        {
            // A null factory becomes an empty name and ends in the default formatter.
            string factoryName = (factory == null) ? string.Empty : factory.GetType().FullName;
            // MySQL is tested before SQL Server because "MySqlClientFactory" also ends with
            // "SqlClientFactory".
            if (factoryName.EndsWith("MySqlClientFactory") || factoryName.EndsWith("MySqlFactory"))
                return new MySqlSugarFormatter();
            if (factoryName.EndsWith("SqlClientFactory"))
                return new SqlServerSugarFormatter();
            if (factoryName.EndsWith("OracleFactory"))
                return new OracleSugarFormatter();
            if (factoryName.EndsWith("SQLiteFactory"))
                return new SqliteSugarFormatter();
            if (factoryName.EndsWith("NpgsqlFactory"))
                return new PostgreSugarFormatter();
            return new DefaultSqlSugarFormatter();
        }


        /// <summary>
        /// Builds a full type name in this namespace, so "SqlServer" resolves to
        /// SqlServerSugarFormatter and "postgre" matches PostgreSugarFormatter thanks to the
        /// case-insensitive lookup. An unknown name makes Type.GetType return null, giving the
        /// default formatter. The found type needs a public parameterless constructor, and a type
        /// that is not an ISqlSugarFormatter yields null through the as cast.
        /// </summary>
        public static ISqlSugarFormatter GetFormatterByName(string providerName)
        {
            Type type = Type.GetType(string.Format(
                "{0}.{1}SugarFormatter", typeof(SqlSugarFormatterFactory).Namespace, providerName), false, true);
            if (type != null)
                return Activator.CreateInstance(type) as ISqlSugarFormatter;
            return new DefaultSqlSugarFormatter();
        }
    }
}
