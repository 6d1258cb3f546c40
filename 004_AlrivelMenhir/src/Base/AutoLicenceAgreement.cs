/*
 * Agreement that reports commercial use and grants acceptance unconditionally, with no prompt.
 */
namespace Alrivel.Menhir.Base
{
  class AutoLicenceAgreement : ILicenceAgreement
  {
    #region ILicenceAgreement Member

    public bool IsCommercialUse
    {
      get { return true; }
    }

    public bool AskAcceptance()
    {
      return true;
    }

    #endregion
  }
}
