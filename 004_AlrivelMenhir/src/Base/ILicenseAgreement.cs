namespace Alrivel.Menhir.Base
{
  public interface ILicenseAgreement
  {
    bool IsCommercialUse
    {
      get;
    }
    /// <summary>
    /// Request license user's acceptance.
    /// </summary>
    bool AskAcceptance();
  }
}
