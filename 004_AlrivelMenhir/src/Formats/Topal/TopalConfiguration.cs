/*
 * Holds the Topal connection settings. Every class deriving from TopalApiBase builds its request
 * URIs from BaseAddress.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal
{
    [DebuggerDisplay("Topal-Config: {BaseAddress}")]
    public class TopalConfiguration
    {
        public string BaseAddress { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
        public bool UseSsl { get; set; }
        public string Localization { get; set; }
        public bool KeepAlive { get; set; }
    }
}
