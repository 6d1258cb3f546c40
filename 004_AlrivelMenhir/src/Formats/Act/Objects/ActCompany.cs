/*
 * An Act company record exchanged through ActCompanyApi. Implementing IActObject gives
 * ActApiBase.Update the id for its URI. It carries main, billing and shipping addresses as
 * ActAddress objects, plus parentID, hierarchyLevel and a customFields dictionary with untyped
 * values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Company: {id}")]
    public class ActCompany : IActObject
    {
        public string id { get; set; }
        public string name { get; set; }
        public ActAddress address { get; set; }
        public ActAddress billingAddress { get; set; }
        public string description { get; set; }
        public string division { get; set; }
        public string fax { get; set; }
        public string faxExtension { get; set; }
        /// <summary>
        /// These nullable flags and numbers can stay unset, unlike created and edited.
        /// </summary>
        public bool? hasDivisions { get; set; }
        public int? hierarchyLevel { get; set; }
        public string idStatus { get; set; }
        public DateTime? importDate { get; set; }
        public string industry { get; set; }
        public bool? isPrivate { get; set; }
        public int? numberOfEmployees { get; set; }
        public string parentID { get; set; }
        public string phone { get; set; }
        public string phoneExtension { get; set; }
        public string referredBy { get; set; }
        public string region { get; set; }
        public double? revenue { get; set; }
        public ActAddress shippingAddress { get; set; }
        public string sicCode { get; set; }
        public string territory { get; set; }
        public string tickerSymbol { get; set; }
        public string tollFreePhone { get; set; }
        public string tollFreeExtension { get; set; }
        public string website { get; set; }
        public Dictionary<string, object> customFields { get; set; }

        /// <summary>
        /// Both timestamps default to DateTime.Now, local time at construction. A company built for
        /// Insert therefore carries that moment unless it is set explicitly.
        /// </summary>
        public DateTime created { get; set; } = DateTime.Now;
        public DateTime edited { get; set; } = DateTime.Now;
        public string editedBy { get; set; }
        public string recordOwner { get; set; }
        public string recordManager { get; set; }
    }
}
