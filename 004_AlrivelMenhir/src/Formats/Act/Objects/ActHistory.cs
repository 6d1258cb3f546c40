/*
 * An Act history entry with regarding and details text, optional start and end times, and lists of
 * embedded company, contact, group and opportunity references. isPrivate and historyTypeID are not
 * nullable, so they read false and 0 when unset.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-History: {id}")]
    public class ActHistory : IActObject
    {
        public string id { get; set; }
        public string manageUserID { get; set; }
        public string recordManager { get; set; }
        public string createUserID { get; set; }
        public bool isPrivate { get; set; }
        public string details { get; set; }
        public string regarding { get; set; }
        public string duration { get; set; }
        public DateTime? startTime { get; set; }
        public DateTime? endTime { get; set; }
        public string outlookID { get; set; }
        public int historyTypeID { get; set; }
        public ActHistoryType historyType { get; set; }
        /// <summary>
        /// Unlike in ActCompany and ActContact, these timestamps are nullable and have no
        /// DateTime.Now default.
        /// </summary>
        public DateTime? created { get; set; }
        public DateTime? edited { get; set; }
        public IList<ActCompanyEmbedded> companies { get; set; }
        public IList<ActContactEmbedded> contacts { get; set; }
        public IList<ActGroupEmbedded> groups { get; set; }
        public IList<ActOpportunityEmbedded> opportunities { get; set; }
        /// <summary>
        /// Holds metadata only. The file itself is fetched with ActAttachmentsApi.GetByHistoryId.
        /// </summary>
        public ActAttachment attachment { get; set; }
    }
}
