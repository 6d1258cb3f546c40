/*
 * Runs a Windows Forms application only after a license check passes. Main calls CheckLicence,
 * which shows a license agreement form, lets a license manager validate it and saves the user's
 * choices to the application settings. Any exception, including a failed check, ends in an error
 * message box instead of the main form. UpgradeLicence copies a chosen licence file into place and
 * then runs the same check again.
 */
using System;
using System.Windows.Forms;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Mailino.Properties;
using Alrivel.Internal.MessageBoxForms;
using Alrivel.Internal.Object;
using System.ComponentModel;

namespace Alrivel.Mailino
{
    [LicenseProvider(typeof(AlrivelLicenseProvider))]
    public static class Program
    {
        /// <summary>
        /// Filled through the out argument of ExecuteValidation; it stays null in debug mode or
        /// when validation yields no license, and Main then starts advertising.
        /// </summary>
        internal static AlrivelLicense CurrentLicense;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                if (Settings.Default.AgreementAccepted == false)
                {//Last Licence Version
                    // When the agreement is not accepted in the current settings, values are
                    // carried over from an earlier settings version.
                    Settings.Default.Upgrade();
                }
                bool licensed = Program.CheckLicence();
                if (licensed == true)
                {
                    MainForm mfrm = new MainForm();

                    if (Program.CurrentLicense == null)
                    {
                        mfrm.StartAdvertising();
                    }
                    Alrivel.Menhir.Base.AlrivelLicenseManager.CheckExpirationPeriode(mfrm, Program.CurrentLicense,60);

                Application.Run(mfrm);
                }
                else
                {
                    // Thrown here so the catch below shows the failure message in the same error
                    // box.
                    throw new Exception(Resources.LicenceFailed);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Licencing
        internal static bool CheckLicence()
        {
            // Starts as true, so debug builds skip the agreement form and count as licensed.
            bool licensed = true;

            if (!Debugging.IsDebugMode)
            {
                bool agreementAccepted = Settings.Default.AgreementAccepted;
                bool isCommercialUse = Settings.Default.IsCommercialUse;

                LicenceAgreementForm lagf = new LicenceAgreementForm(true);

                lagf.AcceptCheckText = Resources.LicenceAccept;
                lagf.PrivateUseRadioText =  Resources.LicencePrivateUsage;
                lagf.CommercialUseRadioText = Resources.LicenceCommercialUsage;
                lagf.LicenceTitleText = Resources.LicenceTitle;
                lagf.LicenceDescriptionText = Resources.LicenceDescription;

                licensed = Alrivel.Menhir.Base.AlrivelLicenseManager.ExecuteValidation(
                    typeof(Program), lagf, ref agreementAccepted, ref isCommercialUse, false, out CurrentLicense);

                // The ref values are written back and saved so the user's choices persist to the
                // next start.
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

                // Set before CheckLicence, which reads this setting into its ref argument.
                Settings.Default.IsCommercialUse = true;

                return CheckLicence();
            }
            // A cancelled dialog returns false and changes no settings.
            return false;
        }
        #endregion
    }
}
