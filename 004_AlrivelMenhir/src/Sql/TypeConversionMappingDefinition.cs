using System.Data;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// 类型转换映射定义。
    /// </summary>
    public class TypeConversionMappingDefinition
    {
        /// <summary>
        /// 配置。
        /// </summary>
        /// <param name="source">源类型。</param>
        /// <param name="target">目标类型。</param>
        public TypeConversionMappingDefinition(DbType source, DbType target)
        {
            // Pairs one database type with the type it is converted to; the values are fixed after
            // construction.
            Source = source;
            Target = target;
        }

        /// <summary>
        /// 源类型。
        /// </summary>
        public DbType Source { get; private set; }

        /// <summary>
        /// 目标类型。
        /// </summary>
        public DbType Target { get; private set; }
    }
}
