/*
 * Describes each supported country's IBAN layout: its total length and where the bank and account
 * numbers sit, with positions counted from the first character of the full IBAN. Templates holds
 * one entry per IbanCountry code and is looked up regardless of case. Iban.Set uses the lengths to
 * pad the numbers it joins, Iban.BankNumber and AccountNumber use the positions to cut them out
 * again, and the IBAN detector uses Length to trim a candidate. RelativeToIdentification turns
 * positions into offsets within the identification, the part after the country code and checksum.
 */
using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Finance
{
    public class IbanTemplate
    {
        /// <summary>
        /// Together with ChecksumLength this fixes where the identification begins; both equal the
        /// matching constants in Iban, and changing only one side would shift every offset the two
        /// classes share.
        /// </summary>
        public const int CountryCodeLength = 2;
        public const int ChecksumLength = 2;

        /// <summary>
        /// Matches the dictionary key it is stored under; the private setters mean entries are
        /// filled only by the initializer below.
        /// </summary>
        public string CountryCode { get; private set; }

        /// <summary>
        /// Total IBAN length including country code and checksum, for example 21 for CH = 2 + 2 + 5
        /// + 12 and 22 for DE = 2 + 2 + 8 + 10. The detector counts exactly this many letters and
        /// digits before cutting a candidate.
        /// </summary>
        public int Length { get; private set; }

        /// <summary>
        /// Country code and checksum are two characters each, so the identification always starts
        /// at 4, the zero point for RelativeToIdentification.
        /// </summary>
        public int IdentificationPosition
        {
            get
            {
                return CountryCodeLength + ChecksumLength; // 4
            }
        }

        /// <summary>
        /// Every entry in the table uses 4, so within the identification the bank number begins at
        /// offset 0.
        /// </summary>
        public int BankNumberPosition { get; private set; }

        /// <summary>
        /// Iban.Set left-pads the bank number to this width and Iban.BankNumber reads this many
        /// characters. For IT it is 0, so BankNumber returns an empty string and the account number
        /// starts at the first character of the identification.
        /// </summary>
        public int BankNumberLength { get; private set; }

        /// <summary>
        /// The account number need not follow the bank number directly: FR has its bank number at 4
        /// to 8 and its account number at 14, so the characters from 9 to 13 belong to neither
        /// field. For CH, 9 - 4 gives offset 5.
        /// </summary>
        public int AccountNumberPosition { get; private set; }

        /// <summary>
        /// Used both as the padding width in Iban.Set and as the Substring length in
        /// Iban.AccountNumber. The account number may end before Length, as in FR where 14 + 11 =
        /// 25 of 27.
        /// </summary>
        public int AccountNumberLength { get; private set; }

        /// <summary>
        /// Shortcut to the CH entry, read from Templates on every access.
        /// </summary>
        public static IbanTemplate Switzerland
        {
            get
            {
                return Templates[IbanCountry.Switzerland];
            }
        }

        /// <summary>
        /// Maps an absolute IBAN position to an index in Identification: 4 becomes 0, 9 becomes 5
        /// and 14 becomes 10. Positions below 4 give negative values, which Substring rejects.
        /// </summary>
        public int RelativeToIdentification(int position)
        {
            return position - IdentificationPosition;
        }

        /// <summary>
        /// Keyed by the IbanCountry constants with an invariant, case-insensitive comparer, so "de"
        /// and "DE" find the same entry; a null key makes TryGetValue throw ArgumentNullException.
        /// The dictionary is built once, when the class is first used. A country missing from it
        /// cannot be built through Iban.Set or found by detection, though Iban.Parse still accepts
        /// it.
        /// </summary>
        public static readonly Dictionary<string, IbanTemplate> Templates = new Dictionary<string, IbanTemplate>(StringComparer.InvariantCultureIgnoreCase)
        {
            {
                IbanCountry.Switzerland, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Switzerland,
                    Length = 21,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 9,
                    AccountNumberLength = 12
                }
            },
            {
                IbanCountry.Liechtenstein, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Liechtenstein,
                    Length = 21,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 9,
                    AccountNumberLength = 12
                }
            },
            {
                IbanCountry.Germany, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Germany,
                    Length = 22,
                    BankNumberPosition = 4,
                    BankNumberLength = 8,
                    AccountNumberPosition = 12,
                    AccountNumberLength = 10
                }
            },
            {
                IbanCountry.Austria, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Austria,
                    Length = 20,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 9,
                    AccountNumberLength = 11
                }
            },
            {
                IbanCountry.Italy, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Italy,
                    Length = 27,
                    BankNumberPosition = 4,
                    BankNumberLength = 0,
                    AccountNumberPosition = 4,
                    AccountNumberLength = 23
                }
            },
            {
                IbanCountry.French, new IbanTemplate()
                {
                    CountryCode = IbanCountry.French,
                    Length = 27,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 14,
                    AccountNumberLength = 11
                }
            },
            {
                IbanCountry.Belgium, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Belgium,
                    Length = 16,
                    BankNumberPosition = 4,
                    BankNumberLength = 3,
                    AccountNumberPosition = 7,
                    AccountNumberLength = 9
                }
            },
            {
                IbanCountry.Bulgaria, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Bulgaria,
                    Length = 22,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 14,
                    AccountNumberLength = 8
                }
            },
            {
                IbanCountry.Denmark, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Denmark,
                    Length = 18,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 10
                }
            },
            {
                IbanCountry.Estonia, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Estonia,
                    Length = 20,
                    BankNumberPosition = 4,
                    BankNumberLength = 2,
                    AccountNumberPosition = 6,
                    AccountNumberLength = 14
                }
            },
            {
                IbanCountry.Finland, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Finland,
                    Length = 18,
                    BankNumberPosition = 4,
                    BankNumberLength = 6,
                    AccountNumberPosition = 10,
                    AccountNumberLength = 7
                }
            },
            {
                IbanCountry.Greece, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Greece,
                    Length = 27,
                    BankNumberPosition = 4,
                    BankNumberLength = 7,
                    AccountNumberPosition = 11,
                    AccountNumberLength = 16
                }
            },
            {
                IbanCountry.Ireland, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Ireland,
                    Length = 22,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 14,
                    AccountNumberLength = 8
                }
            },
            {
                IbanCountry.Island, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Island,
                    Length = 26,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 8
                }
            },
            {
                IbanCountry.Latvia, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Latvia,
                    Length = 21,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 13
                }
            },
            {
                IbanCountry.Lithuania, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Lithuania,
                    Length = 20,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 9,
                    AccountNumberLength = 11
                }
            },
            {
                IbanCountry.Luxembourg, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Luxembourg,
                    Length = 20,
                    BankNumberPosition = 4,
                    BankNumberLength = 3,
                    AccountNumberPosition = 7,
                    AccountNumberLength = 13
                }
            },
            {
                IbanCountry.Malta, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Malta,
                    Length = 31,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 13,
                    AccountNumberLength = 18
                }
            },
            {
                IbanCountry.Monaco, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Monaco,
                    Length = 27,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 14,
                    AccountNumberLength = 11
                }
            },
            {
                IbanCountry.Netherlands, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Netherlands,
                    Length = 18,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 10
                }
            },
            {
                IbanCountry.Norway, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Norway,
                    Length = 15,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 7
                }
            },
            {
                IbanCountry.Poland, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Poland,
                    Length = 28,
                    BankNumberPosition = 4,
                    BankNumberLength = 7,
                    AccountNumberPosition = 12,
                    AccountNumberLength = 16
                }
            },
            {
                IbanCountry.Portugal, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Portugal,
                    Length = 25,
                    BankNumberPosition = 4,
                    BankNumberLength = 8,
                    AccountNumberPosition = 12,
                    AccountNumberLength = 11
                }
            },
            {
                IbanCountry.Romania, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Romania,
                    Length = 24,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 16
                }
            },
            {
                IbanCountry.Sweden, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Sweden,
                    Length = 24,
                    BankNumberPosition = 4,
                    BankNumberLength = 3,
                    AccountNumberPosition = 7,
                    AccountNumberLength = 17
                }
            },
            {
                IbanCountry.Slovakia, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Slovakia,
                    Length = 24,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 16
                }
            },
            {
                IbanCountry.Slovenia, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Slovenia,
                    Length = 19,
                    BankNumberPosition = 4,
                    BankNumberLength = 5,
                    AccountNumberPosition = 9,
                    AccountNumberLength = 8
                }
            },
            {
                IbanCountry.Spain, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Spain,
                    Length = 24,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 14,
                    AccountNumberLength = 10
                }
            },
            {
                IbanCountry.CzechRepublic, new IbanTemplate()
                {
                    CountryCode = IbanCountry.CzechRepublic,
                    Length = 24,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 8,
                    AccountNumberLength = 16
                }
            },
            {
                IbanCountry.Hungary, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Hungary,
                    Length = 28,
                    BankNumberPosition = 4,
                    BankNumberLength = 7,
                    AccountNumberPosition = 12,
                    AccountNumberLength = 16
                }
            },
            {
                IbanCountry.GreatBritain, new IbanTemplate()
                {
                    CountryCode = IbanCountry.GreatBritain,
                    Length = 22,
                    BankNumberPosition = 4,
                    BankNumberLength = 4,
                    AccountNumberPosition = 14,
                    AccountNumberLength = 8
                }
            },
            {
                IbanCountry.Cyprus, new IbanTemplate()
                {
                    CountryCode = IbanCountry.Cyprus,
                    Length = 28,
                    BankNumberPosition = 4,
                    BankNumberLength = 3,
                    AccountNumberPosition = 12,
                    AccountNumberLength = 16
                }
            },
        };
    }
}
