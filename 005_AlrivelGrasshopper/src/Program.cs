/*
 * Starts the application by running licence validation and, only if it succeeds, showing the main
 * form. When no licence object was obtained, the main form starts advertising. Licence state lives
 * in the static CurrentLicense, which CheckLicence sets and UpgradeLicence refreshes after
 * installing a chosen licence file. Startup errors go to a plain message box, and later UI-thread
 * exceptions go to ExceptionForm.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Grasshopper.Forms;
using Alrivel.Grasshopper.Properties;
using Alrivel.Internal.Object;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;

namespace Alrivel.Grasshopper {
	[LicenseProvider( typeof( AlrivelLicenseProvider ) )]
	static class Program {

		/// <summary>
		/// This stays null when validation yields no licence or when CheckLicence skips validation
		/// in debug mode.
		/// </summary>
		internal static AlrivelLicense CurrentLicense;

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		public static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			try {
				// avoid error of version change
				// Not sure if this is a bug in the .Net framework or in the way we define the settings in the propertie page
				if ( !Settings.Default.AgreementAccepted ) {
					Settings.Default.Upgrade();
				}

				var success = CheckLicence();

				if ( success ) {
					var mainForm = new MainForm();

					// A null licence here means unlicensed use, so advertising is switched on
					// before the form runs.
					if ( CurrentLicense == null ) {
						mainForm.StartAdvertising();
					}

					AlrivelLicenseManager.CheckExpirationPeriode( mainForm, CurrentLicense, 60 );
					// The handler is registered only after setup, so exceptions thrown earlier
					// reach the outer catch instead.
					Application.ThreadException += Application_ThreadException;
					Application.Run( mainForm );
				}
			}
			catch ( Exception ex ) {
				// only a mock messagebox because exception form could fail and we need to see the error message.
				MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e ) {
			ExceptionForm.ShowDialog( e.Exception );
		}

		internal static bool CheckLicence() {
			var success = true;
			// In debug mode validation is skipped and true is returned, which leaves
			// CurrentLicense untouched.
			if ( !Debugging.IsDebugMode ) {
				var agreementAccepted = Settings.Default.AgreementAccepted;
				var isCommercialUse = Settings.Default.IsCommercialUse;

				var licenceAgreementForm = new LicenceAgreementForm( true ) {
					AcceptCheckText = Resources.LicenceAccept,
					PrivateUseRadioText = Resources.LicencePrivateUsage,
					CommercialUseRadioText = Resources.LicenceCommercialUsage,
					LicenceTitleText = Resources.LicenceTitle,
					LicenceDescriptionText = Resources.LicenceDescription
				};

				// The validation may change both ref flags, and the returned success decides
				// whether Main shows the form.
				success = AlrivelLicenseManager.ExecuteValidation( typeof( Program ), licenceAgreementForm,
				                                                   ref agreementAccepted, ref isCommercialUse, false,
				                                                   out CurrentLicense );

				//write also if writingFailed.
				Settings.Default.AgreementAccepted = agreementAccepted;
				// The flags are saved whether or not validation succeeded.
				Settings.Default.IsCommercialUse = isCommercialUse;
				Settings.Default.Save();
			}
			return success;
		}

		internal static bool UpgradeLicence() {
			var openDialog = new OpenFileDialog {
				Filter = "Licence Files (*.licence)|*.licence"
			};
			// A cancelled dialog returns false without touching the settings or the licence file.
			var dialogResult = openDialog.ShowDialog();
			if ( dialogResult == DialogResult.OK ) {
				var targetFile = AlrivelLicense.CreateLicenceFileName();
				// The chosen file overwrites any licence already at the target path.
				System.IO.File.Copy( openDialog.FileName, targetFile, true );
				Settings.Default.IsCommercialUse = true;
				// Revalidating here refreshes CurrentLicense and saves the commercial flag.
				return CheckLicence();
			}

			return false;
		}
	}
}
