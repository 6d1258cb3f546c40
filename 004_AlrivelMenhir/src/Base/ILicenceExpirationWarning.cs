using System;

namespace Alrivel.Menhir.Base
{
  /// <summary>
  /// This interface shows an expiration warning message.
  /// </summary>
  public interface ILicenceExpirationWarning
  {
    /// <summary>
    /// Shows a message.
    /// </summary>
    /// <param name="delta">The difference between expiration time and clock time.</param>
    void ShowLicenceWarning(TimeSpan delta);
  }
}
