using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Alrivel.Menhir.Formats.Iso20022
{
    // Parts shared by the ISO 20022 documents that FormatFileFactory loads. They take the XML
    // namespace of the document they sit in; elements not named here are skipped when read.

    public class PartyIdentification
    {
        public string Nm { get; set; }
    }

    public class CashAccount
    {
        public AccountIdentification Id { get; set; }
        public string Ccy { get; set; }
    }

    public class AccountIdentification
    {
        public string IBAN { get; set; }
        public GenericAccountIdentification Othr { get; set; }
    }

    public class GenericAccountIdentification
    {
        public string Id { get; set; }
    }

    public class ActiveCurrencyAmount
    {
        [XmlAttribute]
        public string Ccy { get; set; }

        [XmlText]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// A date given either as a day (Dt) or as a point in time (DtTm).
    /// </summary>
    public class DateAndDateTime
    {
        [XmlElement(DataType = "date")]
        public DateTime Dt { get; set; }
        public DateTime DtTm { get; set; }
    }

    public class RemittanceInformation
    {
        [XmlElement("Ustrd")]
        public List<string> Ustrd { get; set; }

        [XmlElement("Strd")]
        public List<StructuredRemittanceInformation> Strd { get; set; }
    }

    public class StructuredRemittanceInformation
    {
        public CreditorReferenceInformation CdtrRefInf { get; set; }
    }

    public class CreditorReferenceInformation
    {
        public string Ref { get; set; }
    }
}
