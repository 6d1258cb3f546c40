using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Alrivel.Menhir.Formats.Iso20022;

namespace Alrivel.Menhir.Formats.PaymentInitiation.CustomerCreditTransferInitiation.Pain001
{
    /// <summary>
    /// Root of a pain.001 customer credit transfer initiation (version 001.09, as the Swiss
    /// Payment Standards use it).
    /// </summary>
    [XmlRoot("Document", Namespace = XmlNamespace)]
    public class Document
    {
        public const string XmlNamespace = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09";

        public CustomerCreditTransferInitiationMessage CstmrCdtTrfInitn { get; set; }
    }

    public class CustomerCreditTransferInitiationMessage
    {
        public GroupHeader GrpHdr { get; set; }

        [XmlElement("PmtInf")]
        public List<PaymentInstruction> PmtInf { get; set; }
    }

    public class GroupHeader
    {
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
        public string NbOfTxs { get; set; }
        public decimal CtrlSum { get; set; }
        public PartyIdentification InitgPty { get; set; }
    }

    public class PaymentInstruction
    {
        public string PmtInfId { get; set; }
        public string PmtMtd { get; set; }
        public DateAndDateTime ReqdExctnDt { get; set; }
        public PartyIdentification Dbtr { get; set; }
        public CashAccount DbtrAcct { get; set; }

        [XmlElement("CdtTrfTxInf")]
        public List<CreditTransferTransaction> CdtTrfTxInf { get; set; }
    }

    public class CreditTransferTransaction
    {
        public PaymentIdentification PmtId { get; set; }
        public AmountType Amt { get; set; }
        public PartyIdentification Cdtr { get; set; }
        public CashAccount CdtrAcct { get; set; }
        public RemittanceInformation RmtInf { get; set; }
    }

    public class PaymentIdentification
    {
        public string InstrId { get; set; }
        public string EndToEndId { get; set; }
    }

    public class AmountType
    {
        public ActiveCurrencyAmount InstdAmt { get; set; }
    }
}
