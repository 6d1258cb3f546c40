using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Internal.Object;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.TransformerPad.Properties;

namespace Alrivel.TransformerPad
{
    [LicenseProvider(typeof(AlrivelLicenseProvider))]
    public static class Program
    {
        internal static AlrivelLicense CurrentLicense;

        /// <summary>
        /// Processor reads its messages through Messages.Manager, so it is set as soon as the
        /// program is touched.
        /// </summary>
        static Program()
        {
            Messages.Manager = Resources.ResourceManager;
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // Settings of an earlier version are taken over while the agreement is unaccepted.
                if (Settings.Default.AgreementAccepted == false)
                {
                    Settings.Default.Upgrade();
                }
                bool licensed = Program.CheckLicence();
                if (licensed == true)
                {
                    MainForm mfrm = new MainForm();

                    // A null licence after successful validation means unlicensed use, which gets
                    // advertising.
                    if (Program.CurrentLicense == null)
                    {
                        mfrm.StartAdvertising();
                    }
                    AlrivelLicenseManager.CheckExpirationPeriode(mfrm, Program.CurrentLicense, 60);
                    Application.ThreadException += Application_ThreadException;
                    Application.Run(mfrm);
                }
                else
                {
                    throw new Exception(Resources.LicenceFailed);
                }
            }
            catch (Exception ex)
            {
                // A plain message box, since the exception form itself could fail.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionForm.ShowDialog(e.Exception);
        }

        #region Licencing
        internal static bool CheckLicence()
        {
            bool licensed = true;

            // In debug mode no agreement is shown and the method returns true.
            if (!Debugging.IsDebugMode)
            {
                bool agreementAccepted = Settings.Default.AgreementAccepted;
                bool isCommercialUse = Settings.Default.IsCommercialUse;

                LicenceAgreementForm lagf = new LicenceAgreementForm(true);

                lagf.AcceptCheckText = Resources.LicenceAccept;
                lagf.PrivateUseRadioText = Resources.LicencePrivateUsage;
                lagf.CommercialUseRadioText = Resources.LicenceCommercialUsage;
                lagf.LicenceTitleText = Resources.LicenceTitle;
                lagf.LicenceDescriptionText = Resources.LicenceDescription;

                licensed = AlrivelLicenseManager.ExecuteValidation(
                    typeof(Program), lagf, ref agreementAccepted, ref isCommercialUse, false, out CurrentLicense);

                // The answers go back to settings even when validation fails.
                Settings.Default.AgreementAccepted = agreementAccepted;
                Settings.Default.IsCommercialUse = isCommercialUse;
                Settings.Default.Save();
            }
            return licensed;
        }

        internal static bool UpgradeLicence()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Licence Files (*.licence)|*.licence";

            DialogResult dr = ofd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                String fileName = AlrivelLicense.CreateLicenceFileName();
                System.IO.File.Copy(ofd.FileName, fileName, true);

                // Set before CheckLicence, which starts from the stored answers.
                Settings.Default.IsCommercialUse = true;

                return CheckLicence();
            }
            return false;
        }
        #endregion
    }
}
