using System;

namespace Alrivel.Menhir.Sql.Meta
{
  /// <summary>
  /// Describes a SQL column type by its managed type, optional length and precision, and option
  /// flags.
  /// </summary>
  public interface ISqlSugarType
  {
    /// <summary>
    /// Managed type.
    /// </summary>
    Type Managed { get; }
    /// <summary>
    /// Maximum length.
    /// </summary>
    long? Length { get; }
    /// <summary>
    /// Precision.
    /// </summary>
    long? Precision { get; }
    /// <summary>
    /// Options.
    /// </summary>
    SqlSugarTypeOptions Options { get; }

    /// <summary>
    /// Type of T.
    /// </summary>
    /// <typeparam name="T">A managed type.</typeparam>
    /// <returns>Is the given type equals.</returns>
    bool TypeOf<T>();
    /// <summary>
    /// Has option.
    /// </summary>
    /// <param name="option">Option value.</param>
    /// <returns>Whether the instance contains the specified option.</returns>
    bool HasOption(SqlSugarTypeOptions option);
  }
}
