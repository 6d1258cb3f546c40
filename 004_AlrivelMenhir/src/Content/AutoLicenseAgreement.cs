/*
 * An ILicenseAgreement that needs no user input: it always reports commercial use and always
 * accepts.
 */
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Content
{
    public class AutoLicenseAgreement : ILicenseAgreement
    {
        public bool IsCommercialUse
        {
            get
            {
                return true;
            }
        }

        public bool AskAcceptance()
        {
            return true;
        }
    }
}
