using System;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// 类型映射定义。
    /// </summary>
    public class TypeMappingDefinition
    {
        /// <summary>
        /// 配置。
        /// </summary>
        /// <param name="managed">管理类型。</param>
        /// <param name="target">目标类型。</param>
        public TypeMappingDefinition(Type managed, string target) : this(managed, target, SqlSugarTypeOptions.None) { }

        /// <summary>
        /// 配置。
        /// </summary>
        /// <param name="managed">管理类型。</param>
        /// <param name="target">目标类型。</param>
        /// <param name="options">类型选项。</param>
        public TypeMappingDefinition(Type managed, string target, SqlSugarTypeOptions options)
        {
            // The pair is stored as given; no check is made that the managed type can be held in
            // the target column type.
            Managed = managed;
            Target = target;
            Options = options;
        }

        /// <summary>
        /// 管理类型。
        /// </summary>
        public Type Managed { get; private set; }

        /// <summary>
        /// 类型选项。
        /// </summary>
        public SqlSugarTypeOptions Options { get; private set; }

        /// <summary>
        /// 目标类型。
        /// </summary>
        public string Target { get; private set; }
    }
}
