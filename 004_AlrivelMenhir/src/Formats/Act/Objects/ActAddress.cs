/*
 * Data holder for a postal address with up to three street lines. Latitude and longitude are
 * nullable, so an address can lack coordinates.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Adr: {postalCode} {city}")]
    public class ActAddress
    {
        public string line1 { get; set; }
        public string line2 { get; set; }
        public string line3 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string postalCode { get; set; }
        public string country { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
    }
}
