/*
 * Runs the licence validation for the console program and saves the agreement and commercial-use
 * answers to user settings afterwards; in debug mode the check is skipped and reported as passed.
 */
using Alrivel.Menhir.Utils;
using Alrivel.Internal.Object;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Mailino.Properties;


namespace Alrivel.Mailino
{
    partial class Program
    {
        internal static bool CheckLicence()
        {
            if (!Debugging.IsDebugMode)
            {
                bool agreementAccepted = Settings.Default.AgreementAccepted;
                bool isCommercialUse = Settings.Default.IsCommercialUse;
                ConsoleLicenceAgreement Licence = new ConsoleLicenceAgreement();
                bool retVal = false;
                // The two flags go in by ref so validation can change them, and are saved right
                // after.
                retVal = AlrivelLicenseManager.ExecuteValidation(typeof(Program), Licence, ref agreementAccepted, ref isCommercialUse, false, out CurrentLicense);
                Settings.Default.AgreementAccepted = agreementAccepted;
                Settings.Default.IsCommercialUse = isCommercialUse;
                Settings.Default.Save();
                return retVal;
            }

            return true;
        }
    }
}
