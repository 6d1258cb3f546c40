using System.Collections.Generic;
using System.Text;

namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// Payload of a Swiss QR bill from CH05 on, the part that differs between the versions; the
    /// header lines ("SPC", version, coding type) are checked by SwissQrInvoice and written by the
    /// caller before ToCode.
    /// </summary>
    public interface ISwissQrInvoiceContent
    {
        decimal Version { get; }
        string Iban { get; set; }
        decimal? Amt { get; set; }
        string AmountDisplayFormatted { get; }
        string AmountCodingFormatted { get; }
        string Ccy { get; set; }
        string Tp { get; set; }
        string Ref { get; set; }
        string Ustrd { get; set; }
        string AltPmt { get; set; }
        bool IsValid { get; }

        IEnumerable<string> GetErrors();

        /// <summary> Whether the lines, header included, fit this version. </summary>
        bool CanParse(string[] lines);

        void Parse(string[] lines);

        void ToCode(StringBuilder code);
    }

    /// <summary>
    /// A party's address in a Swiss QR bill.
    /// </summary>
    public interface ISwissQrInvoiceAddressContent
    {
        string Name { get; set; }
        string StrtNm { get; set; }
        string BldgNb { get; set; }
        string PstCd { get; set; }
        string TwnNm { get; set; }
        string Ctry { get; set; }

        bool IsValid();

        IEnumerable<string> GetErrors();

        void CropOverlength();
    }
}
