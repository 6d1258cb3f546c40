using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Alrivel.Menhir.Base;

/* SwissQrInvoiceContentType_0100_200901 - Version 0100 */

namespace Alrivel.Menhir.Finance;

#region SwissQrInvoiceContentType_0100_200901

/// <summary>
/// Represents Swiss QR invoice content version according to the standard Swiss Payment
/// Standards Version 1.0 dated 1st September 2020.
/// </summary>
/// <remarks>See https://www.six-group.com/dam/download/banking-services/standardization/qr-bill/ig-qr-bill-v2.1-en.pdf. </remarks>
public class SwissQrInvoiceContent0100 : ISwissQrInvoiceContent // 0100
{
    /// <summary>
    /// Decimal form of the standard version, 1.0 for this type; the text header "0100" is not
    /// produced by this class.
    /// </summary>
    public decimal Version => VersionNumber;

    public string Iban { get; set; }
    public SwissQrInvoiceContent0100.Address CdtrInf { get; set; }

    public SwissQrInvoiceContent0100.Address UltmtCdtr { get; set; }
    public SwissQrInvoiceContent0100.Address UltmtDbtr { get; set; }

    public decimal? Amt { get; set; }

    // Display format: 123 456.10
    public string AmountDisplayFormatted
    {
        get
        {
            if (!Amt.HasValue)
            {
                return string.Empty;
            }

            // "N2" always gives exactly two decimals, rounded: 123456.1 becomes "123 456.10".
            // Group sizes still come from the cloned current culture; only the separators are
            // overridden.
            var formatted = Amt.Value.ToString("N2", DisplayFormatProvider);
            return formatted;
        }
    }

    // No thousand separators, decimal separator is "." point character.
    // Example: 1234567.10
    public string AmountCodingFormatted
    {
        get
        {
            if (!Amt.HasValue)
            {
                return string.Empty;
            }

            // Same "N2" pattern with an empty group separator, so 1234567.1 becomes "1234567.10".
            // This is the form written into the code and must not depend on the user's culture.
            var formatted = Amt.Value.ToString("N2", CodingFormatProvider);
            return formatted;
        }
    }

    public string Ccy { get; set; }
    public DateTime ReqdExctnDt { get; set; }
    public string Ref { get; set; }
    public string Tp { get; set; } = SwissQrInvoiceContent0100.TpNon;
    public string Ustrd { get; set; }

    public string AltPmt { get; set; }

    private IFormatProvider DisplayFormatProvider // Swiss comma separation for amounts.
    {
        get
        {
            if (_displayFormatProvider == null)
            {
                // The clone is needed because CurrentCulture can be read-only, and setting
                // separators on it would throw. The provider is built once per instance, so later
                // changes to the current culture are not picked up.
                var cultureInfo = ((System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone()); // Clone current culture but overwrite decimal separators.
                cultureInfo.NumberFormat.NumberDecimalSeparator = cultureInfo.NumberFormat.CurrencyDecimalSeparator = ".";
                cultureInfo.NumberFormat.NumberGroupSeparator = cultureInfo.NumberFormat.CurrencyGroupSeparator = " ";
                _displayFormatProvider = cultureInfo;
            }

            return _displayFormatProvider;
        }
    }

    private IFormatProvider CodingFormatProvider // Invariant comma separation for amounts.
    {
        get
        {
            if (_codingFormatProvider == null)
            {
                // InvariantCulture is read-only, so it is cloned before its separators are set.
                var cultureInfo = ((System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone()); // Clone invariant culture but overwrite decimal and group separators.
                cultureInfo.NumberFormat.NumberDecimalSeparator = cultureInfo.NumberFormat.CurrencyDecimalSeparator = ".";
                cultureInfo.NumberFormat.NumberGroupSeparator = cultureInfo.NumberFormat.CurrencyGroupSeparator = string.Empty;
                _codingFormatProvider = cultureInfo;
            }

            return _codingFormatProvider;
        }
    }

    private System.IFormatProvider _displayFormatProvider, _codingFormatProvider;

    /// <summary>
    /// Runs the lazy GetErrors sequence and stops at the first error found.
    /// </summary>
    public bool IsValid => !GetErrors().Any();

    /// <summary>
    /// Lazy iterator: the checks run only as the caller enumerates, and the messages come in this
    /// order. A null amount passes and means an open amount; zero also passes.
    /// </summary>
    public IEnumerable<string> GetErrors()
    {
        if (string.IsNullOrWhiteSpace(Iban))
        {
            yield return "Iban is empty.";
        }
        else if (Iban.Length > IbanLength)
        {
            yield return $"Iban is longer than {IbanLength}";
        }

        if (CdtrInf == null)
        {
            yield return "Creditor address is not defined.";
        }
        else if (!CdtrInf.IsValid())
        {
            yield return "Creditor address is invalid.";

            foreach (var error in CdtrInf.GetErrors())  // Return extra errors from the address
            {
                yield return error;
            }
        }

        if (Amt != null && Amt < 0)
        {
            yield return $"Amount is lower zero.";
        }

        // Ordinal, case-sensitive comparison, so "chf" and a null currency both fail.
        if (Ccy != CcyChf && Ccy != CcyEur)
        {
            yield return $"Currency must be CHF or EUR.";
        }

        // An unset (default) date fails; any other date passes, including past dates.
        if (ReqdExctnDt == DateTime.MinValue)
        {
            yield return $"Due date must be greater than {DateTime.MinValue}";
        }

        // The ultimate debtor is optional and is checked only when present.
        if (UltmtDbtr != null)
        {
            if (!UltmtDbtr.IsValid())
            {
                yield return "Debitor address is invalid.";

                foreach (var error in UltmtDbtr.GetErrors())  // Return extra errors from the address
                {
                    yield return error;
                }
            }
        }

        // Type must match one of the three codes exactly; a null type fails. NON needs no
        // reference.
        if (Tp != TpNon
            && Tp != TpQrr
            && Tp != TpScor)
        {
            yield return($"Reference type must be {TpScor} or {TpQrr} or {TpNon}.");
        }
        else
        {
            if (Tp == TpQrr)
            {
                if (string.IsNullOrEmpty(Ref))
                {
                    yield return ($"Reference must be set with a QR reference when having reference type {Tp}.");
                }
            }
            else if (Tp == TpScor)
            {
                if (string.IsNullOrEmpty(Ref))
                {
                    yield return ($"Reference must be set with ISO 11649 reference when having reference type {Tp}.");
                }
            }
        }

        // This length limit applies whatever the reference type.
        if (Ref != null)
        {
            if (Ref.Length > MaxRefLength)
            {
                yield return $"Reference is longer than {MaxRefLength}";
            }
        }

        if (Ustrd != null)
        {
            if (Ustrd.Length > MaxUstrdLength)
            {
                yield return $"Unstructured message is longer than {MaxUstrdLength}";
            }
        }

        if (AltPmt != null)
        {
            if (AltPmt.Length > MaxAltPmtLength)
            {
                yield return $"Alternative payment is longer than {MaxAltPmtLength}";
            }
        }
    }

    /// <summary>
    /// Checks only the line count, 27 to 29 inclusive; the content is not looked at.
    /// </summary>
    public bool CanParse(string[] lines)
    {
        return lines != null && lines.Length >= MinLineCount && lines.Length <= MaxLineCount;
    }

    /// <summary>
    /// A Swiss QR Code consists in a list of Strings (items), in a defined order (indexes). The items can be mandatory, conditional or optional.
    /// The recommended character encoding for the QR Code content is "UTF-8".
    /// </summary>
    /// <param name="lines">List of strings corresponding to a scanned Swiss QR</param>
    /// <remarks>See https://www.six-group.com/dam/download/banking-services/standardization/qr-bill/ig-qr-bill-v2.1-en.pdf </remarks>
    public void Parse(string[] lines)
    {
        // An unsuitable input returns silently and leaves every property unchanged.
        if (!CanParse(lines))
        {
            return;
        }

        /* CH01 QRPM Header Left: QR Type
     * Data element: qrTypeData
     * Format: var. Max. 4 characters
     * Possible values: QRCHB
     */

        /* CH02 QRHRM Header Left: Version
         * Data element: versionData
         * Format: fix 4 characters
         * Possible values: 0100
         */

        /* Skip two ignored lines. 
         * CH03 QRHRM Header Left: Coding Type (ignored)
         * CH04 QRHRM Header Left: Account/Payable to – Account Information - QRR or IBAN (ignored) */

        // CH05
        Iban = lines[3];

        // CH06 CH07 CH08 CH09 CH10 CH11 CH12
        CdtrInf = new Address()
        {
            Name = lines[4],  // CH06
            StrtNm = lines[5],  // CH07
            BldgNb = lines[6],  // CH08
            PstCd = lines[7],  // CH09
            TwnNm = lines[8],  // CH10
            Ctry = lines[9],  // CH11
        };

        /* CH13 CH14 CH15 CH16 CH17 CH18 CH19 */
        if (!string.IsNullOrEmpty(lines[10]))
        {
            // The optional block is read only when its name line is non-empty; otherwise UltmtCdtr
            // keeps its previous value.
            UltmtCdtr = new Address()
            {
                Name = lines[10],  // CH13
                StrtNm = lines[11],  // CH14
                BldgNb = lines[12],  // CH15
                PstCd = lines[13],  // CH16
                TwnNm = lines[14],  // CH17
                Ctry = lines[15],  // CH18
            };
        }

        // CH20
        if (!string.IsNullOrEmpty(lines[16]))
        {
            // Throws FormatException on text that is not a number; an empty line leaves Amt as it
            // was.
            Amt = decimal.Parse(lines[16], System.Globalization.CultureInfo.InvariantCulture);
        }

        // CH21
        Ccy = lines[17];

        // CH22 (for not used due date)
        ReqdExctnDt = DateTime.ParseExact(lines[18], "yyyy-MM-dd", null);

        /* CH23 CH24 CH25 CH26 CH27 CH28 CH29 */
        if (!string.IsNullOrEmpty(lines[19]))
        {
            // Same rule as the ultimate creditor: the block is skipped when its name line is
            // empty.
            UltmtDbtr = new Address()
            {
                Name = lines[19],  // CH23
                StrtNm = lines[20],  // CH24
                BldgNb = lines[21],  // CH25
                PstCd = lines[22],  // CH26
                TwnNm = lines[23],  // CH27
                Ctry = lines[24]  // CH28
            };
        }

        // CH30
        Tp = lines[25];

        // CH31 & CH32
        Ref = lines[26];

        // CH33, optional: a 27-line input ends at the reference.
        if (lines.Length > MinLineCount)
        {
            Ustrd = lines[27];
        }

        // Optional line "CH34 Additional Information"
        if (lines.Length == MaxLineCount)
        {
            // Only a 29-line input carries CH34; with 27 or 28 lines AltPmt is left unchanged.
            AltPmt = lines[28];
        }
    }

    /// <summary>
    /// Writes fields from CH05 onward; the caller must already have written the header lines.
    /// Fields are joined by CRLF with no trailing separator, and a null CdtrInf throws
    /// NullReferenceException.
    /// </summary>
    public void ToCode(System.Text.StringBuilder code)
    {
        // CH05
        code.Append(Iban);
        code.Append("\r\n");

        // CH06 
        code.Append(CdtrInf.Name);
        code.Append("\r\n");

        // CH07 
        code.Append(CdtrInf.StrtNm);
        code.Append("\r\n");

        // CH08 
        code.Append(CdtrInf.BldgNb);
        code.Append("\r\n");

        // CH09 
        code.Append(CdtrInf.PstCd);
        code.Append("\r\n");

        // CH10 
        code.Append(CdtrInf.TwnNm);
        code.Append("\r\n");

        // CH11
        code.Append(CdtrInf.Ctry);
        code.Append("\r\n");

        // CH13 
        code.Append(UltmtCdtr?.Name);
        // Appending null adds nothing, so a missing ultimate creditor still produces its empty
        // lines and later field positions stay fixed.
        code.Append("\r\n");

        // CH14 
        code.Append(UltmtCdtr?.StrtNm);
        code.Append("\r\n");

        // CH15 
        code.Append(UltmtCdtr?.BldgNb);
        code.Append("\r\n");

        // CH16 
        code.Append(UltmtCdtr?.PstCd);
        code.Append("\r\n");

        // CH17 
        code.Append(UltmtCdtr?.TwnNm);
        code.Append("\r\n");

        // CH18 
        code.Append(UltmtCdtr?.Ctry);
        code.Append("\r\n");

        // CH20 
        code.Append(AmountCodingFormatted);
        code.Append("\r\n");

        // CH21
        code.Append(Ccy);
        code.Append("\r\n");

        // CH22
        code.Append(ReqdExctnDt.ToString("yyyy-MM-dd"));
        code.Append("\r\n");

        // CH23 
        code.Append(UltmtDbtr?.Name);
        // Same positional rule for a missing ultimate debtor.
        code.Append("\r\n");

        // CH24 
        code.Append(UltmtDbtr?.StrtNm);
        code.Append("\r\n");

        // CH25 
        code.Append(UltmtDbtr?.BldgNb);
        code.Append("\r\n");

        // CH26 
        code.Append(UltmtDbtr?.PstCd);
        code.Append("\r\n");

        // CH27 
        code.Append(UltmtDbtr?.TwnNm);
        code.Append("\r\n");

        // CH28 
        code.Append(UltmtDbtr?.Ctry);
        code.Append("\r\n");

        // CH30 
        code.Append(Tp);
        code.Append("\r\n");

        // CH31 & CH32 
        code.Append(Ref);
        code.Append("\r\n");

        // CH33 
        code.Append(Ustrd);

        // CH34
        if (!string.IsNullOrEmpty(AltPmt))
        {
            // The separator comes before AltPmt and is written only when AltPmt is set, so the
            // code otherwise ends at Ustrd.
            code.Append("\r\n");
            code.Append(AltPmt);
        }
    }

    #region Helper Classes

    /// <summary>
    /// One party's address, with the maximum length of each field.
    /// </summary>
    public class Address : ISwissQrInvoiceAddressContent
    {
        public const int MaxNameLength = 70;
        public const int MaxStrtNmLength = 70;
        public const int MaxBldgNbLength = 16;
        public const int MaxPstCdLength = 16;
        public const int MaxTwnNmLength = 35;
        public const int MaxCtryLength = 2;

        public string Name { get; set; }
        public string StrtNm { get; set; }
        public string BldgNb { get; set; }
        public string PstCd { get; set; }
        public string TwnNm { get; set; }
        public string Ctry { get; set; }

        public bool IsValid()
        {
            return !GetErrors().Any();
        }

        /// <summary>
        /// Name, postal code, town and country are required; street and building number are
        /// optional but length-limited. The checks run in this order.
        /// </summary>
        public IEnumerable<string> GetErrors()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                yield return "Address name is empty.";
            }
            else if (Name.Length > MaxNameLength)
            {
                yield return $"Address name is longer than {MaxNameLength}";
            }

            if (string.IsNullOrWhiteSpace(PstCd))
            {
                yield return "Address zip code is empty.";
            }
            else if (PstCd.Length > MaxPstCdLength)
            {
                yield return $"Address zip code is longer than {MaxPstCdLength}";
            }

            if (string.IsNullOrWhiteSpace(TwnNm))
            {
                yield return "Address city is empty.";
            }
            else if (TwnNm.Length > MaxTwnNmLength)
            {
                yield return $"Address city is longer than {MaxTwnNmLength}";
            }

            if (string.IsNullOrWhiteSpace(Ctry))
            {
                yield return "Address country is empty.";
            }
            else if (Ctry.Length > MaxCtryLength)
            {
                // A one-letter country passes; only more than two characters fails.
                yield return $"Address country longer than {MaxCtryLength}";
            }

            if (StrtNm != null && StrtNm.Length > MaxStrtNmLength)
            {
                yield return $"Address street is longer than {MaxStrtNmLength}";
            }

            if (BldgNb != null && BldgNb.Length > MaxBldgNbLength)
            {
                yield return $"Address street number is longer than {MaxBldgNbLength}";
            }
        }


        /// <summary>
        /// Truncates to the same limits GetErrors checks, so length errors disappear, while
        /// empty-field errors remain. Null fields stay null.
        /// </summary>
        public void CropOverlength()
        {
            Name = Name?.Crop(MaxNameLength, false);
            PstCd = PstCd?.Crop(MaxPstCdLength, false);
            TwnNm = TwnNm?.Crop(MaxTwnNmLength, false);
            Ctry = Ctry?.Crop(MaxCtryLength, false);
            StrtNm = StrtNm?.Crop(MaxStrtNmLength, false);
            BldgNb = BldgNb?.Crop(MaxBldgNbLength, false);
        }
    }

    #endregion

    #region Constants

    // Data element: ibanData
    private const int IbanLength = 21;

    /// <summary>
    /// Reference type codes are compared ordinally wherever they are used.
    /// </summary>
    public const string TpQrr = "QRR";
    public const string TpScor = "SCOR";
    public const string TpNon = "NON";

    /// <summary>See http://www.currency-iso.org/dam/downloads/dam-currency-network/lists/list_one.xml </summary>
    public const string CcyChf = "CHF";
    /// <summary>See http://www.currency-iso.org/dam/downloads/dam-currency-network/lists/list_one.xml </summary>
    public const string CcyEur = "EUR";

    /// <summary>
    /// Maximum length for the "ref" field.
    /// </summary>
    public const int MaxRefLength = 27;

    /// <summary>
    /// Maximum length for the "ustrd" field.
    /// </summary>
    public const int MaxUstrdLength = 140;

    /// <summary>
    /// Maximum length for the "AltPmt" field. Not specified.
    /// </summary>
    public const int MaxAltPmtLength = 100;

    /// <summary>Consists of the reference type, IBAN and creditor (payee) information.</summary>
    private const int MinLineCount = 27;

    /// <summary>Consists of maximum mandatory and optional elements.</summary>
    private const int MaxLineCount = 29;

    /// <summary> Version number in decimal format </summary>
    public static readonly decimal VersionNumber = 1.0m;

    #endregion
}

#endregion // SwissQrInvoiceContentType_0100_200901
