using System;
using System.ComponentModel;
using System.Windows.Forms;
using Alrivel.Internal.Object;
using Alrivel.MailNotifyer.Properties;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;

namespace Alrivel.MailNotifyer
{
  [LicenseProvider(typeof(AlrivelLicenseProvider))]
  public static class Program
  {
    internal static AlrivelLicense CurrentLicense;

    /// <summary>
    /// Starts the tray notifier once the licence check has passed; the settings form hides itself
    /// when first shown.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      try
      {
        // Settings of an earlier version are taken over while the agreement is not yet accepted.
        if (!Settings.Default.AgreementAccepted)
        {
          Settings.Default.Upgrade();
        }

        if (CheckLicence())
        {
          Application.Run(new MainForm());
        }
        else
        {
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

        // The answers are kept even when the validation fails.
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

      if (ofd.ShowDialog() == DialogResult.OK)
      {
        String fileName = AlrivelLicense.CreateLicenceFileName();
        System.IO.File.Copy(ofd.FileName, fileName, true);
        Settings.Default.IsCommercialUse = true;
        return CheckLicence();
      }
      return false;
    }
    #endregion
  }
}
