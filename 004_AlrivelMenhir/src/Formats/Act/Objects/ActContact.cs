/*
 * A full Act contact record read and written through ActContactApi. Implementing IActObject gives
 * ActApiBase.Update the id for its URI. Besides name parts and a fullName, it holds business and
 * home addresses, six phone blocks, several email addresses and a customFields dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Contact: {id}")]
    public class ActContact : IActObject
    {
        public string id { get; set; }
        public string idStatus { get; set; }
        public bool? isUser { get; set; }
        /// <summary>
        /// company and companyID are independent strings; setting one does not change the other.
        /// </summary>
        public string company { get; set; }
        public string department { get; set; }
        public string companyID { get; set; }
        public string contactType { get; set; }
        public string namePrefix { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        public string nameSuffix { get; set; }
        public string fullName { get; set; }
        /// <summary>
        /// isFavorite is typed as a string, unlike the bool? flags around it.
        /// </summary>
        public string isFavorite { get; set; }
        public bool? isImported { get; set; }
        public DateTime? importDate { get; set; }
        public bool? isPrivate { get; set; }
        /// <summary>
        /// The last* activity fields are plain strings, not dates.
        /// </summary>
        public string lastResults { get; set; }
        public string lastEmail { get; set; }
        public string lastAttempt { get; set; }
        public string lastReach { get; set; }
        public string lastMeeting { get; set; }
        public string lastLetterSent { get; set; }
        /// <summary>
        /// These coordinates are separate from the ones inside businessAddress and homeAddress.
        /// </summary>
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public string messengerID { get; set; }
        public string referredBy { get; set; }
        public string salutation { get; set; }
        public string jobTitle { get; set; }
        public int? amaScore { get; set; }
        public string emailAddress { get; set; }
        public string altEmailAddress { get; set; }
        public string personalEmailAddress { get; set; }
        public string website { get; set; }
        /// <summary>
        /// birthday is kept as text, not as a DateTime.
        /// </summary>
        public string birthday { get; set; }
        public ActAddress businessAddress { get; set; }
        public ActAddress homeAddress { get; set; }
        /// <summary>
        /// Each phone kind (business, mobile, fax, home, alternate, pager) repeats the same four
        /// fields: number, extension, int? country code and mask format.
        /// </summary>
        public string businessPhone { get; set; }
        public string businessExtension { get; set; }
        public int? businessCountryCode { get; set; }
        public string businessMaskFormat { get; set; }
        public string mobilePhone { get; set; }
        public string mobileExtension { get; set; }
        public int? mobileCountryCode { get; set; }
        public string mobileMaskFormat { get; set; }
        public string faxPhone { get; set; }
        public string faxExtension { get; set; }
        public int? faxCountryCode { get; set; }
        public string faxMaskFormat { get; set; }
        public string homePhone { get; set; }
        public string homeExtension { get; set; }
        public int? homeCountryCode { get; set; }
        public string homeMaskFormat { get; set; }
        public string alternatePhone { get; set; }
        public string alternateExtension { get; set; }
        public int? alternateCountryCode { get; set; }
        public string alternateMaskFormat { get; set; }
        public string pagerPhone { get; set; }
        public string pagerExtension { get; set; }
        public int? pagerCountryCode { get; set; }
        public string pagerMaskFormat { get; set; }
        public bool? aemOptOut { get; set; }
        public bool? aemBounceBack { get; set; }
        /// <summary>
        /// Extra fields keyed by name with untyped values; the dictionary is null unless set.
        /// </summary>
        public Dictionary<string, object> customFields { get; set; }

        /// <summary>
        /// Both timestamps start as DateTime.Now, local time at construction. A contact built for
        /// Insert therefore carries its construction moment unless the values are overwritten.
        /// </summary>
        public DateTime created { get; set; } = DateTime.Now;
        public DateTime edited { get; set; } = DateTime.Now;
        public string editedBy { get; set; }
        public string recordOwner { get; set; }
        public string recordManager { get; set; }
    }
}
