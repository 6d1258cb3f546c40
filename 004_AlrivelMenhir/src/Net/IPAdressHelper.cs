using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// Turns a host given as text into an address.
    /// </summary>
    public static class IPAdressHelper
    {
        /// <summary>
        /// Parses an address literal; anything else is resolved by DNS, and its first IPv4
        /// address (else its first address) is returned.
        /// </summary>
        public static IPAddress ParseOrEval(string host)
        {
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
                return address;

            IPAddress[] addresses = Dns.GetHostAddresses(host);
            if (addresses.Length == 0)
                throw new ArgumentException($"Host '{host}' has no address.", nameof(host));
            return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
        }
    }
}
