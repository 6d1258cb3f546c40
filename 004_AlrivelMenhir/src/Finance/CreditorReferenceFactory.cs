/*
 * Turns a free-form reference string into a creditor reference of one of two formats. Create
 * hashes the string to a 64-bit FNV-1a number and a private helper wraps that number in the
 * matching concrete type, so equal strings give equal reference numbers.
 */
using System;

using Alrivel.Menhir.Security;

namespace Alrivel.Menhir.Finance
{
    public abstract class CreditorReferenceFactory
    {
        public enum FormatKind
        {
            Iso11649,
            QrEsr
        }

        public static ICreditorReference Create(string reference, FormatKind format)
        {
            // The hash runs before the format is checked, so it runs even when the format is
            // rejected; different strings can still hash to the same number.
            ulong refNumber = Hasher.GetFNV1aHashCode64(reference);

            if (format == FormatKind.Iso11649)
            {
                return CreateIso11649(refNumber);
            }

            if (format == FormatKind.QrEsr)
            {
                return CreateQrEsr(refNumber);
            }

            // Reached only for values outside the two named members, such as an integer cast to
            // FormatKind.
            throw new NotSupportedException(
                string.Format("Creditor reference format '{0}' is not supported.", format));
        }

        private static ICreditorReference CreateIso11649(ulong refNumber)
        {
            return new Iso11649CreditorReference(refNumber);
        }

        private static ICreditorReference CreateQrEsr(ulong refNumber)
        {
            return new SwissPayInSlipCreditorReference(refNumber);
        }
    }
}
