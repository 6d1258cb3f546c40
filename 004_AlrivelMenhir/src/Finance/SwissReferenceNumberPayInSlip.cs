using System;
using System.Globalization;
using System.Linq;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// The coding line of a Swiss orange pay-in slip (ESR), e.g.
    /// "0100003949753>120000000000234478943216899+ 010001628>": slip type and amount in cents with
    /// a check digit, then the 27-digit reference, then the 9-digit postal account. Slips without
    /// a printed amount (ESR+) carry only the type and its check digit before the first '>'.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Slip {SlipType}: {Amount} / {ReferenceNumber.Text} / {AccountNumber.Formatted}")]
    public class SwissReferenceNumberPayInSlip
    {
        private const int SlipTypeLength = 2;
        private const int AmountLength = 10;
        private const char AmountEnd = '>';
        private const char ReferenceEnd = '+';
        private const char AccountEnd = '>';

        /// <summary> e.g. "01" slip with amount in CHF, "04" without amount in CHF. </summary>
        public string SlipType { get; private set; }

        /// <summary> Null on a slip without amount. </summary>
        public decimal? Amount { get; private set; }

        public ushort AmountChecksum { get; private set; }

        public bool AmountChecksumCorrect { get; private set; }

        public SwissReferenceNumber ReferenceNumber { get; private set; }

        public SwissAccountNumber AccountNumber { get; private set; }

        /// <summary> The check digits of amount part, reference and account are all right. </summary>
        public bool ChecksumsCorrect => AmountChecksumCorrect && ReferenceNumber.ChecksumCorrect && AccountNumber.ChecksumCorrect;

        /// <summary>
        /// Whitespace is ignored; a line not built like a coding line throws FormatException.
        /// </summary>
        public static SwissReferenceNumberPayInSlip Parse(string codingLine)
        {
            Assertor.CheckArgumentEmpty("codingLine", codingLine);
            string line = new string(codingLine.Where(c => !char.IsWhiteSpace(c)).ToArray());

            int amountEnd = line.IndexOf(AmountEnd);
            int referenceEnd = amountEnd < 0 ? -1 : line.IndexOf(ReferenceEnd, amountEnd + 1);
            if (referenceEnd < 0 || line[line.Length - 1] != AccountEnd)
            {
                throw new FormatException($"'{codingLine}' is not a pay-in slip coding line.");
            }

            string head = line.Substring(0, amountEnd);
            if (!head.All(c => c >= '0' && c <= '9') || (head.Length != SlipTypeLength + 1 && head.Length != SlipTypeLength + AmountLength + 1))
            {
                throw new FormatException($"'{head}' is not the slip type and amount part of a coding line.");
            }

            var slip = new SwissReferenceNumberPayInSlip { SlipType = head.Substring(0, SlipTypeLength) };
            if (head.Length > SlipTypeLength + 1)
            {
                slip.Amount = decimal.Parse(head.Substring(SlipTypeLength, AmountLength), CultureInfo.InvariantCulture) / 100m;
            }

            slip.AmountChecksum = ushort.Parse(head.Substring(head.Length - 1), CultureInfo.InvariantCulture);
            slip.AmountChecksumCorrect = SwissPayInSlipChecksumCalculator.Instance.IsCorrect(head.Substring(0, head.Length - 1), slip.AmountChecksum);
            slip.ReferenceNumber = SwissReferenceNumber.Parse(line.Substring(amountEnd + 1, referenceEnd - amountEnd - 1), false);
            slip.AccountNumber = SwissAccountNumber.Parse(line.Substring(referenceEnd + 1, line.Length - referenceEnd - 2));
            return slip;
        }

        public static SwissReferenceNumberPayInSlip TryParse(string codingLine)
        {
            try
            {
                return Parse(codingLine);
            }
            catch
            {
                return null;
            }
        }
    }
}
