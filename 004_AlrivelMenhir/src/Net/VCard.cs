using System.Collections.Generic;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// The contact data of an electronic business card (vCard) that an address directory reads.
    /// </summary>
    public class VCard
    {
        public string FamilyName { get; set; }

        public string GivenName { get; set; }

        public string Organization { get; set; }

        public List<DeliveryAddress> DeliveryAddresses { get; } = new List<DeliveryAddress>();

        public List<EmailAddress> EmailAddresses { get; } = new List<EmailAddress>();

        public List<WebSite> WebSites { get; } = new List<WebSite>();

        public List<Phone> Phones { get; } = new List<Phone>();

        public class DeliveryAddress
        {
            public string Street { get; set; }

            public string PostalCode { get; set; }

            public string City { get; set; }

            public string Country { get; set; }
        }

        public class EmailAddress
        {
            public string Address { get; set; }
        }

        public class WebSite
        {
            public string Url { get; set; }
        }

        public class Phone
        {
            public string FullNumber { get; set; }

            public bool IsWork { get; set; }

            public bool IsHome { get; set; }

            public bool IsCellular { get; set; }

            public bool IsFax { get; set; }
        }
    }
}
