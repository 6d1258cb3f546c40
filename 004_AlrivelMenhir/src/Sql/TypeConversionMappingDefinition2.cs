using System;
using System.Data;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// 类型转换映射定义。
    /// </summary>
    public class TypeConversionMappingDefinition2
    {
        /// <summary>
        /// 配置。
        /// </summary>
        /// <param name="managed">管理端类型。</param>
        /// <param name="database">数据端类型。</param>
        public TypeConversionMappingDefinition2(Type managed, DbType database)
        {
            // Links a program type to a database type; both are fixed after construction and
            // neither is checked for null.
            Managed = managed;
            Database = database;
        }

        /// <summary>
        /// 管理类型
        /// </summary>
        public Type Managed { get; private set; }

        /// <summary>
        /// 数据端类型
        /// </summary>
        public DbType Database { get; private set; }
    }
}
