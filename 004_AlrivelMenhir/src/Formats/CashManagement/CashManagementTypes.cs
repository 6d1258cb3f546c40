using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Alrivel.Menhir.Formats.Iso20022;

namespace Alrivel.Menhir.Formats.CashManagement
{
    // Parts shared by the camt.053 statement and the camt.054 notification.

    public class MessageHeader
    {
        public string MsgId { get; set; }
        public DateTime CreDtTm { get; set; }
    }

    /// <summary>
    /// One account's statement (Stmt) or notification (Ntfctn).
    /// </summary>
    public class AccountReport
    {
        public string Id { get; set; }
        public DateTime CreDtTm { get; set; }
        public CashAccount Acct { get; set; }

        [XmlElement("Bal")]
        public List<CashBalance> Bal { get; set; }

        [XmlElement("Ntry")]
        public List<ReportEntry> Ntry { get; set; }
    }

    public class CashBalance
    {
        public BalanceType Tp { get; set; }
        public ActiveCurrencyAmount Amt { get; set; }
        public string CdtDbtInd { get; set; }
        public DateAndDateTime Dt { get; set; }
    }

    public class BalanceType
    {
        public BalanceTypeCode CdOrPrtry { get; set; }
    }

    public class BalanceTypeCode
    {
        public string Cd { get; set; }
    }

    public class ReportEntry
    {
        public string NtryRef { get; set; }
        public ActiveCurrencyAmount Amt { get; set; }
        public string CdtDbtInd { get; set; }
        public DateAndDateTime BookgDt { get; set; }
        public DateAndDateTime ValDt { get; set; }
        public string AcctSvcrRef { get; set; }
        public string AddtlNtryInf { get; set; }

        [XmlElement("NtryDtls")]
        public List<EntryDetails> NtryDtls { get; set; }
    }

    public class EntryDetails
    {
        [XmlElement("TxDtls")]
        public List<TransactionDetails> TxDtls { get; set; }
    }

    public class TransactionDetails
    {
        public TransactionReferences Refs { get; set; }
        public ActiveCurrencyAmount Amt { get; set; }
        public string CdtDbtInd { get; set; }
        public RemittanceInformation RmtInf { get; set; }
    }

    public class TransactionReferences
    {
        public string AcctSvcrRef { get; set; }
        public string EndToEndId { get; set; }
    }
}
