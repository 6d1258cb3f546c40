using System.Collections.Generic;
using System.Xml.Serialization;

namespace Alrivel.Menhir.Formats.CashManagement.BankToCustomerAccountReport.Camt54
{
    /// <summary>
    /// Root of a camt.054 bank to customer debit/credit notification (version 001.08).
    /// </summary>
    [XmlRoot("Document", Namespace = XmlNamespace)]
    public class Document
    {
        public const string XmlNamespace = "urn:iso:std:iso:20022:tech:xsd:camt.054.001.08";

        public BankToCustomerDebitCreditNotification BkToCstmrDbtCdtNtfctn { get; set; }
    }

    public class BankToCustomerDebitCreditNotification
    {
        public MessageHeader GrpHdr { get; set; }

        [XmlElement("Ntfctn")]
        public List<AccountReport> Ntfctn { get; set; }
    }
}
