using System;

namespace Alrivel.Menhir.Env
{
  /// <summary>
  /// Defines the machine architecture type.
  /// </summary>
  [Flags]
  public enum ArchitectureType : ushort
  {
    /// <summary>
    /// Unknown type.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// 32-bit.
    /// </summary>
    X86 = 1,

    /// <summary>
    /// 64-bit.
    /// </summary>
    X64 = 2
  }
}
