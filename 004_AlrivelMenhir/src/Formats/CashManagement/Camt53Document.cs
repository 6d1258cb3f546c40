using System.Collections.Generic;
using System.Xml.Serialization;

namespace Alrivel.Menhir.Formats.CashManagement.BankToCustomerStatement.Camt53
{
    /// <summary>
    /// Root of a camt.053 bank to customer statement (version 001.08).
    /// </summary>
    [XmlRoot("Document", Namespace = XmlNamespace)]
    public class Document
    {
        public const string XmlNamespace = "urn:iso:std:iso:20022:tech:xsd:camt.053.001.08";

        public BankToCustomerStatementMessage BkToCstmrStmt { get; set; }
    }

    public class BankToCustomerStatementMessage
    {
        public MessageHeader GrpHdr { get; set; }

        [XmlElement("Stmt")]
        public List<AccountReport> Stmt { get; set; }
    }
}
