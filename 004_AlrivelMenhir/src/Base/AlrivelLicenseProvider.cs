/*
 * Builds an AlrivelLicense for the requested type and returns it only if it reports itself valid;
 * otherwise returns null, or throws LicenseException when allowExceptions is set.
 */
using System;
using System.ComponentModel;

namespace Alrivel.Menhir.Base
{
  public class AlrivelLicenseProvider : LicenseProvider
  {
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
    {
      AlrivelLicense result = new AlrivelLicense(type);
      if (!result.IsValid())
        result = null;

      if (allowExceptions && result == null)
        throw new LicenseException(type, instance, "The Licence is invalid.");
      return result;
    }
  }
}
