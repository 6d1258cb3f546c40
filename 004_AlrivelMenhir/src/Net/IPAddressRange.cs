using System;
using System.Net;
using System.Net.Sockets;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// A range of addresses from a lower to an upper address, both included. Only addresses of
    /// the range's own family can lie in it.
    /// </summary>
    public class IPAddressRange
    {
        private readonly AddressFamily _family;
        private readonly byte[] _lower;
        private readonly byte[] _upper;

        public IPAddressRange(IPAddress lower, IPAddress upper)
        {
            if (lower == null) throw new ArgumentNullException(nameof(lower));
            if (upper == null) throw new ArgumentNullException(nameof(upper));
            if (lower.AddressFamily != upper.AddressFamily)
                throw new ArgumentException("Both addresses of a range must be of the same family.");
            _family = lower.AddressFamily;
            _lower = lower.GetAddressBytes();
            _upper = upper.GetAddressBytes();
        }

        public bool IsInRange(IPAddress address)
        {
            if (address == null || address.AddressFamily != _family)
                return false;
            byte[] bytes = address.GetAddressBytes();
            return Compare(bytes, _lower) >= 0 && Compare(bytes, _upper) <= 0;
        }

        private static int Compare(byte[] a, byte[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return a[i].CompareTo(b[i]);
            }
            return 0;
        }
    }
}
