using System.Windows.Forms;
using Alrivel.Internal.MessageBoxForms;
using Alrivel.Menhir.Base;

namespace Alrivel.Internal.Object
{
    /// <summary>
    /// The licence agreement of the window programs. AskAcceptance shows the licence text in a
    /// modal dialog with an accept check box and, when the usage choice is shown, the private and
    /// commercial use radio buttons.
    /// </summary>
    public class LicenceAgreementForm : ILicenseAgreement
    {
        private readonly bool _showUsageChoice;
        private bool _isCommercialUse;

        public LicenceAgreementForm(bool showUsageChoice)
        {
            _showUsageChoice = showUsageChoice;
            AcceptCheckText = "I accept the licence agreement";
            PrivateUseRadioText = "Private use";
            CommercialUseRadioText = "Commercial use";
            LicenceTitleText = "Licence agreement";
            LicenceDescriptionText = string.Empty;
        }

        public string AcceptCheckText { get; set; }
        public string PrivateUseRadioText { get; set; }
        public string CommercialUseRadioText { get; set; }
        public string LicenceTitleText { get; set; }
        public string LicenceDescriptionText { get; set; }

        /// <summary>
        /// The usage chosen in the last dialog; false when the choice is not shown.
        /// </summary>
        public bool IsCommercialUse
        {
            get { return _isCommercialUse; }
        }

        /// <summary>
        /// True only when the dialog was closed with OK and the accept box ticked.
        /// </summary>
        public bool AskAcceptance()
        {
            using (LicenceAgreementDialog dialog = new LicenceAgreementDialog(_showUsageChoice))
            {
                dialog.Text = LicenceTitleText;
                dialog.LicenceText = LicenceDescriptionText;
                dialog.AcceptText = AcceptCheckText;
                dialog.PrivateUseText = PrivateUseRadioText;
                dialog.CommercialUseText = CommercialUseRadioText;

                bool accepted = dialog.ShowDialog() == DialogResult.OK && dialog.Accepted;
                _isCommercialUse = accepted && _showUsageChoice && dialog.CommercialUse;
                return accepted;
            }
        }
    }
}
