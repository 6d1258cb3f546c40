using System.Globalization;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// Swiss QR/ESR reference of 27 digits made from a number: the number fills the customer part,
    /// the bank part stays zero and the last digit is the recursive mod 10 check digit.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Text = {Text}")]
    public class SwissPayInSlipCreditorReference : ICreditorReference
    {
        private readonly SwissReferenceNumber _number;

        public SwissPayInSlipCreditorReference(ulong number)
        {
            _number = new SwissReferenceNumber
            {
                BankNumber = SwissReferenceNumber.EmptyBankNumber,
                CustomerNumber = number.ToString(CultureInfo.InvariantCulture),
            };
            _number.Create();
        }

        public SwissReferenceNumber Number => _number;

        public string Text => _number.Text;

        public string Formatted => _number.ToFormatted();

        public bool IsValid => _number.IsValid;
    }
}
