using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Internal.Object;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Palantir.Properties;

namespace Alrivel.Palantir
{
    /// <summary>
    /// Start of Palantir: the licence check, then the main window with the banner when unlicensed.
    /// </summary>
    [LicenseProvider(typeof(AlrivelLicenseProvider))]
    public static class Program
    {
        internal static AlrivelLicense CurrentLicense;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // Values saved by an earlier version are taken over while the agreement is unaccepted.
                if (!Settings.Default.AgreementAccepted)
                {
                    Settings.Default.Upgrade();
                }

                if (CheckLicence())
                {
                    MainForm mainForm = new MainForm();

                    // A null licence after a successful check means private use, which shows the banner.
                    if (CurrentLicense == null)
                    {
                        mainForm.StartAdvertising();
                    }

                    AlrivelLicenseManager.CheckExpirationPeriode(mainForm, CurrentLicense, 60);
                    Application.ThreadException += Application_ThreadException;
                    Application.Run(mainForm);
                }
                else
                {
                    throw new Exception(Resources.LicenceFailed);
                }
            }
            catch (Exception ex)
            {
                // A plain message box: the exception form itself could be what fails.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionForm.ShowDialog(e.Exception);
        }

        internal static bool CheckLicence()
        {
            bool licensed = true;

            if (!Debugging.IsDebugMode)
            {
                bool agreementAccepted = Settings.Default.AgreementAccepted;
                bool isCommercialUse = Settings.Default.IsCommercialUse;

                LicenceAgreementForm agreementForm = new LicenceAgreementForm(true);
                agreementForm.AcceptCheckText = Resources.LicenceAccept;
                agreementForm.PrivateUseRadioText = Resources.LicencePrivateUsage;
                agreementForm.CommercialUseRadioText = Resources.LicenceCommercialUsage;
                agreementForm.LicenceTitleText = Resources.LicenceTitle;
                agreementForm.LicenceDescriptionText = Resources.LicenceDescription;

                licensed = AlrivelLicenseManager.ExecuteValidation(
                    typeof(Program), agreementForm, ref agreementAccepted, ref isCommercialUse, false, out CurrentLicense);

                // The answers are kept even when the check fails.
                Settings.Default.AgreementAccepted = agreementAccepted;
                Settings.Default.IsCommercialUse = isCommercialUse;
                Settings.Default.Save();
            }

            return licensed;
        }

        internal static bool UpgradeLicence()
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Licence Files (*.licence)|*.licence";

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = AlrivelLicense.CreateLicenceFileName();
                System.IO.File.Copy(openDialog.FileName, fileName, true);

                // CheckLicence starts from this value, so the copied licence file is validated.
                Settings.Default.IsCommercialUse = true;
                return CheckLicence();
            }

            return false;
        }
    }
}
