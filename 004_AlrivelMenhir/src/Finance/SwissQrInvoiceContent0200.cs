using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Base;

/* SwissQrInvoiceContentType_0200 - Version 0200 */

namespace Alrivel.Menhir.Finance;

#region SwissQrInvoiceContentType_0200

/// <summary>
/// Represents Swiss QR invoice content version according to the standard Swiss Payment Standards
/// Optimisations and Enhancements (Amendment) dated 31st August 2022.
/// </summary>
/// <remarks>See https://www.six-group.com/dam/download/banking-services/standardization/qr-bill/style-guide-qr-bill.pdf </remarks>
public class SwissQrInvoiceContent0200 : ISwissQrInvoiceContent // 0200
{
    public decimal Version => VersionNumber;

    public string Iban { get; set; }

    /// <summary>
    /// Empty when no IBAN is set; otherwise the value goes through Iban.Parse for display grouping.
    /// </summary>
    public string IbanDisplayFormatted => string.IsNullOrEmpty(Iban) ? string.Empty : Alrivel.Menhir.Finance.Iban.Parse(Iban).ToFormatted(); // Encapsulate separating space in IBAN or QrIBAN (added in ver. 0200, supporting richer content)
    /// <summary>
    /// ToCode writes this value as CH05, so spaces typed for display are not written into the code.
    /// </summary>
    public string IbanCodeFormatted => Alrivel.Menhir.Finance.Iban.Parse(Iban).ToCode(); // Ignore invalid character ' ' from display in IBAN and QrIBAN.

    public SwissQrInvoiceContent0200.Address CdtrInf { get; set; }
    public SwissQrInvoiceContent0200.Address UltmtCdtr { get; set; }
    public SwissQrInvoiceContent0200.Address UltmtDbtr { get; set; }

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

            var formatted = Amt.Value.ToString("N2", CodingFormatProvider);
            return formatted;
        }
    }

    public string Ccy { get; set; }
    public string Ref { get; set; }

    public string RefDisplayFormatted
    {
        get
        {
            // Empty for NON, for any unknown type, or when there is no reference.
            if (!string.IsNullOrEmpty(Ref) && Tp != TpNon)
            {
                if (Tp == TpQrr)
                {
                    // Cleanup keeps only the digits. Set throws when the cleaned value is empty or
                    // longer than 27 digits.
                    return SwissReferenceNumber.Parse(Ref, true).ToFormatted();
                }
                else if (Tp == TpScor)
                {
                    return Iso11649CreditorReference.Parse(Ref, true).Formatted;
                }
            }

            return string.Empty;
        }
    }

    public string Tp { get; set; } = SwissQrInvoiceContent0200.TpNon;
    public string Ustrd { get; set; }

    public string StrdBkgInf { get; set; } // Standardised Bookkeeping Information (Each element delimted by a / slash)

    /// <summary>
    /// Defaults to "EPD" so that a newly built instance writes a valid trailer.
    /// </summary>
    public string Trailer { get; set; } = SwissQrInvoiceContent0200.EndPaymentData;

    public string AltPmt { get; set; }
    public string AltPmt2 { get; set; }

    private IFormatProvider DisplayFormatProvider // Swiss comma separation for amounts.
    {
        get
        {
            if (_displayFormatProvider == null)
            {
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
                var cultureInfo = ((System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone()); // Clone invariant culture but overwrite decimal and group separators.
                cultureInfo.NumberFormat.NumberDecimalSeparator = cultureInfo.NumberFormat.CurrencyDecimalSeparator = ".";
                cultureInfo.NumberFormat.NumberGroupSeparator = cultureInfo.NumberFormat.CurrencyGroupSeparator = string.Empty;
                _codingFormatProvider = cultureInfo;
            }

            return _codingFormatProvider;
        }
    }

    private System.IFormatProvider _displayFormatProvider, _codingFormatProvider;

    public bool IsValid => !GetErrors().Any();

    public IEnumerable<string> GetErrors()
    {
        if (string.IsNullOrWhiteSpace(Iban))
        {
            yield return "Iban is empty.";
        }
        else if (Iban.Replace(" ", string.Empty).Length > IbanLength)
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

        if (Ccy != CcyChf && Ccy != CcyEur)
        {
            yield return $"Currency must be CHF or EUR.";
        }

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

        if (Tp != TpNon
            && Tp != TpQrr
            && Tp != TpScor)
        {
            yield return ($"Reference type must be {TpScor} or {TpQrr} or {TpNon}.");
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
                // SCOR needs a well-formed ISO 11649 reference, not merely a non-empty value as in
                // version 0100.
                if (!Iso11649CreditorReference.Is(Ref))
                {
                    yield return ($"Reference must be set with ISO 11649 reference when having reference type {Tp}.");
                }
            }
        }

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
    /// Accepts 32 to 35 lines inclusive; the content is not checked.
    /// </summary>
    public bool CanParse(string[] lines)
    {
        return lines != null && lines.Length >= MinLineCount && lines.Length <= MaxLineCount;
    }

    public void Parse(string[] lines)
    {
        // Silent return: properties stay unchanged.
        if (!CanParse(lines))
        {
            return;
        }

        /* CH01 QRPM Header Left: QR Type
         * Data element: qrTypeData
         * Format: var. Max. 4
         * characters Possible values: QRCHB */

        /* CH02 QRHRM Header Left: Version
         * Data element: versionData
         * Format: fix 4 characters
         * Possible values: 0200 */

        /* Skip two ignored lines. 
         * CH03 QRHRM Header Left: Coding Type (ignored)
         * CH04 QRHRM Header Left: Account/Payable to – Account Information - QRR or IBAN (ignored) */

        // CH05
        Iban = lines[3];

        // CH06 CH07 CH08 CH09 CH10 CH11 CH12
        CdtrInf = new Address()
        {
            AdrTp = lines[4][0],                                                             // CH06
            Name = lines[5],                                                                // CH07
            StrtNm = lines[6],                                                                // CH08
            BldgNb = lines[7],                                                                // CH09
            PstCd = lines[8],                                                                // CH10
            TwnNm = lines[9],                                                                // CH11
            Ctry = lines[10]                                                               // CH12
        };

        /* CH13 CH14 CH15 CH16 CH17 CH18 CH19 CH20 CH21 */
        if (!string.IsNullOrEmpty(lines[11]))
        {
            // AdrTp is the first character of the address type line. The non-empty check above
            // ensures index 0 exists.
            UltmtCdtr = new Address()
            {
                AdrTp = lines[11][0],    // CH13
                Name = lines[12],      // CH14
                StrtNm = lines[13],      // CH15
                BldgNb = lines[14],      // CH16
                PstCd = lines[15],      // CH17
                TwnNm = lines[16],      // CH18
                Ctry = lines[17], // CH19
            };
        }

        // CH20
        if (!string.IsNullOrEmpty(lines[18]))
        {
            // Throws FormatException on non-numeric text.
            Amt = decimal.Parse(lines[18], System.Globalization.CultureInfo.InvariantCulture);
        }

        // CH21
        Ccy = lines[19];

        /* CH22, CH23, CH24, CH25, CH26, CH27, CH28, CH29 */
        if (!string.IsNullOrEmpty(lines[20]))
        {
            // The ultimate debtor block is read only when its address type line is non-empty.
            UltmtDbtr = new Address()
            {
                AdrTp = lines[20][0],   // CH22
                Name = lines[21],      // CH23           
                StrtNm = lines[22],      // CH24
                BldgNb = lines[23],      // CH25
                PstCd = lines[24],      // CH26
                TwnNm = lines[25],      // CH27
                Ctry = lines[26], // CH28
            };
        }

        // CH30
        Tp = lines[27];

        // CH31 & CH32
        Ref = lines[28];

        // CH33
        Ustrd = lines[29];

        // CH34 (new aggregated fields)
        Trailer = lines[30];
        // Index 31 holds the bookkeeping field, the last line that a 32-line input has.
        StrdBkgInf = lines[31];

        // Optional line "Additional Information"
        if (lines.Length > MinLineCount)
        {
            // The first alternative payment line is read only when there are more than 32 lines.
            AltPmt = lines[32];
        }

        // The second alternative payment line is read only when there are 34 or more lines.
        if (lines.Length > 33)
        {
            AltPmt2 = lines[33];
        }
    }

    /// <summary>
    /// Writes from CH05 onward, joined by CRLF, with no trailing separator after the last field
    /// written. A null CdtrInf throws NullReferenceException.
    /// </summary>
    public void ToCode(System.Text.StringBuilder code)
    {
        // CH05
        code.Append(IbanCodeFormatted);
        code.Append("\r\n");

        // CH06 
        // In the absence of information on the address type, structured address (e.g. “S”) should be used.
        code.Append(CdtrInf.AdrTp);
        code.Append("\r\n");

        // CH07 
        code.Append(CdtrInf.Name);
        code.Append("\r\n");

        // CH08 
        code.Append(CdtrInf.StrtNm);
        code.Append("\r\n");

        // CH09 
        code.Append(CdtrInf.BldgNb);
        code.Append("\r\n");

        // CH10 
        code.Append(CdtrInf.PstCd);
        code.Append("\r\n");

        // CH11
        code.Append(CdtrInf.TwnNm);
        code.Append("\r\n");

        // CH12 
        code.Append(CdtrInf.Ctry);
        code.Append("\r\n");

        // CH13 
        code.Append(UltmtCdtr?.AdrTp);
        // Null parties still emit empty lines so that later positions stay fixed; a null AdrTp
        // appends nothing.
        code.Append("\r\n");

        // CH14 
        code.Append(UltmtCdtr?.Name);
        code.Append("\r\n");

        // CH15 
        code.Append(UltmtCdtr?.StrtNm);
        code.Append("\r\n");

        // CH16 
        code.Append(UltmtCdtr?.BldgNb);
        code.Append("\r\n");

        // CH17 
        code.Append(UltmtCdtr?.PstCd);
        code.Append("\r\n");

        // CH18 
        code.Append(UltmtCdtr?.TwnNm);
        code.Append("\r\n");

        // CH19 
        code.Append(UltmtCdtr?.Ctry);
        code.Append("\r\n");

        // CH20 
        code.Append(AmountCodingFormatted);
        code.Append("\r\n");

        // CH21
        code.Append(Ccy);
        code.Append("\r\n");

        // CH22 
        code.Append(UltmtDbtr?.AdrTp);
        code.Append("\r\n");

        // CH23 
        code.Append(UltmtDbtr?.Name);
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
        // Reference type, then reference. For NON, an empty reference is written whatever Ref
        // holds.
        code.Append("\r\n");

        // CH31 & CH32 
        code.Append((Tp == TpNon) ? String.Empty : Ref);
        code.Append("\r\n");

        // CH33 
        code.Append(Ustrd);
        code.Append("\r\n");

        // CH34
        code.Append(Trailer);
        code.Append("\r\n");

        // CH35
        code.Append(StrdBkgInf);

        // Optional
        if (!string.IsNullOrEmpty(AltPmt))
        {
            code.Append("\r\n");
            code.Append(AltPmt);

            // AltPmt2 is written only after AltPmt; when AltPmt is empty, AltPmt2 is dropped.
            if (!string.IsNullOrEmpty(AltPmt2))
            {
                code.Append("\r\n");
                code.Append(AltPmt2);
            }
        }
    }

    #region Helper Classes

    /// <summary>
    /// Party address for version 0200, adding the address type character.
    /// </summary>
    public class Address : ISwissQrInvoiceAddressContent
    {
        public const int MaxNameLength = 70;
        public const int MaxStrtNmLength = 70;
        public const int MaxBldgNbLength = 16;
        public const int MaxPstCdLength = 16;
        public const int MaxTwnNmLength = 35;
        public const int MaxCtryLength = 2;

        /// <summary>
        /// Defaults to structured 'S' when no type is given.
        /// </summary>
        public char AdrTp { get; set; } = AdrTpStructured;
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
        /// Same rules as version 0100; AdrTp is not checked.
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
        /// Truncates to the GetErrors limits; null fields stay null and AdrTp is untouched.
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

        public const char AdrTpStructured = 'S';
        public const char AdrTpCombined = 'K';
    }

    #endregion

    #region Constants


    // Data element: ibanData
    private const int IbanLength = 21;

    public const string TpQrr = "QRR";
    public const string TpScor = "SCOR";
    public const string TpNon = "NON";

    /// <summary>See http://www.currency-iso.org/dam/downloads/dam-currency-network/lists/list_one.xml </summary>
    public const string CcyChf = "CHF";
    /// <summary>See http://www.currency-iso.org/dam/downloads/dam-currency-network/lists/list_one.xml </summary>
    public const string CcyEur = "EUR";

    /// <summary>
    /// Ending trailer of the Swiss QR invoice 
    /// </summary>
    public const string EndPaymentData = "EPD";

    /// <summary>
    /// Maximum length for the "ref" field
    /// </summary>
    private const int MaxRefLength = 27;

    /// <summary>
    /// Maximum length for the "ustrd" field
    /// </summary>
    private const int MaxUstrdLength = 140;

    /// <summary>
    /// Maximum length for the "AltPmt" field. Not specified.
    /// </summary>
    private const int MaxAltPmtLength = 100;

    /// <summary>Consists of the reference type, IBAN and creditor (payee) information.</summary>
    private const int MinLineCount = 32;

    /// <summary>Consists of maximum mandatory and optional elements.</summary>
    private const int MaxLineCount = 35;

    /// <summary>
    /// Version number in decimal format 
    /// </summary>
    public static readonly decimal VersionNumber = 2.0m;

    #endregion
}

#endregion // SwissQrInvoiceContentType_0200
