namespace Alrivel.Menhir.Base
{
  public interface ILicenceAgreement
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
