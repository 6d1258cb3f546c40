/*
 * Holds an IBAN as country code, two-digit checksum and identification, and builds, parses,
 * validates and finds IBANs in text. Set composes one from bank and account numbers using the
 * country's IbanTemplate and computes the checksum with IbanChecksumCalculator. Parse splits a
 * cleaned string without checking the checksum, and IsValid checks it afterwards. Detect and
 * ReadFile scan text through LetterDigitNumberReader and the nested validator, which uses the
 * template length to cut each candidate before it is parsed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Alrivel.Menhir.Base;
using Alrivel.Menhir.Formats;
using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Finance
{
    [DebuggerDisplay("Iban: {ToFormatted()}")]
    public class Iban
    {
        public string Country { get; set; }

        public ushort Checksum { get; set; }

        public string Identification { get; set; }

        /// <summary>
        /// Example for CH: bank "762" and account "11623852957" become "00762" and "011623852957",
        /// and their 17-character join is the Identification the checksum is computed over. Leading
        /// zeros are stripped before padding, and PadLeft never shortens, so an overlong number
        /// gives a longer Identification.
        /// </summary>
        public void Set(string countryCode, string bankNumber, string accountNumber)
        {
            Assertor.CheckArgumentLength("countryCode", countryCode, IbanCountryCodeLength, IbanCountryCodeLength);
            Assertor.CheckArgumentEmpty("bankNumber", bankNumber);
            Assertor.CheckArgumentEmpty("accountNumber", accountNumber);

            IbanTemplate template;
            // Templates ignores case, so "ch" is found here and stored as "CH" below; an
            // unsupported code throws before any property is changed.
            if (!IbanTemplate.Templates.TryGetValue(countryCode, out template))
            {
                throw new NotSupportedException($"Country code '{countryCode}' is not supported.");
            }

            Country = countryCode.ToUpper();
            Identification =
                bankNumber.Trim().TrimStart('0').PadLeft(template.BankNumberLength, '0') +
                accountNumber.Trim().TrimStart('0').PadLeft(template.AccountNumberLength, '0');
            Checksum = IbanChecksumCalculator.Instance.Calculate(Country, Identification);
        }

        public string BankNumber
        {
            get
            {
                IbanTemplate template;

                // Template positions count from the start of the full IBAN, so they are shifted
                // past the country code and checksum: for CH, position 4 becomes offset 0 and 5
                // characters are returned. A Country missing from Templates gives null, and a null
                // Country makes the lookup throw ArgumentNullException.
                if (IbanTemplate.Templates.TryGetValue(Country, out template))
                {
                    int relativePos = template.RelativeToIdentification(template.BankNumberPosition);
                    return Identification.Substring(relativePos, template.BankNumberLength);
                }

                return null;
            }
        }

        public bool IsQrBankNumber
        {
            get
            {
                uint bankNumber;
                // uint.TryParse fails on a null or non-numeric bank number, which gives false;
                // "30000" through "31999" pass, while "00762" parses to 762 and fails.
                return uint.TryParse(BankNumber, out bankNumber) && bankNumber >= 30000 && bankNumber <= 31999;
            }
        }

        public string AccountNumber
        {
            get
            {
                IbanTemplate template;

                if (IbanTemplate.Templates.TryGetValue(Country, out template))
                {
                    int relativePos = template.RelativeToIdentification(template.AccountNumberPosition);
                    return Identification.Substring(relativePos, template.AccountNumberLength);
                }

                return null;
            }
        }

        public bool IsValid
        {
            get
            {
                try
                {
                    // The && order matters: the checksum is calculated only after Identification
                    // is known to be non-empty and alphanumeric, and any exception still thrown
                    // becomes false.
                    return IsValidCountry() && IsValidIdentification() && IsValidChecksum();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public string ToCode()
        {
            // D2 keeps a one-digit checksum two characters wide, so 5 is written as "05".
            return $"{Country}{Checksum:D2}{Identification}";
        }

        public string ToFormatted()
        {
            GroupFormatter formatter = new GroupFormatter(IbanGroupLength, IbanGroupChar);
            return formatter.Format(ToCode());
        }

        private bool IsValidCountry()
        {
            if (string.IsNullOrEmpty(Country) || Country.Length != IbanCountryCodeLength)
            {
                return false;
            }

            return IbanCountry.IsCountryCodeValid(Country);
        }

        private bool IsValidChecksum()
        {
            // The mod-97 IBAN check can only produce values from 2 to 98, so anything outside that
            // range fails without calculating.
            if (Checksum < IbanMinChecksum || Checksum > IbanMaxChecksum)
            {
                return false;
            }

            return IbanChecksumCalculator.Instance.Calculate(Country, Identification) == Checksum;
        }

        private bool IsValidIdentification()
        {
            if (string.IsNullOrEmpty(Identification) || Identification.Length > IbanMaxIdentificationLength)
            {
                return false;
            }

            // char.IsLetterOrDigit accepts any Unicode letter or digit, lower-case included.
            return Identification.All(char.IsLetterOrDigit);
        }

        private static string Clean(string data)
        {
            if (data == null)
            {
                return null;
            }

            // Drops spaces, dashes and every other separator, so "CH93 0076-2011" becomes
            // "CH9300762011".
            char[] array = data.Where(char.IsLetterOrDigit).ToArray();
            return new string(array);
        }

        public static bool CanParse(string data)
        {
            data = Clean(data);
            // Only the length is checked here, 10 to 34 characters after cleaning; the content is
            // checked in Parse.
            return data != null && data.Length >= IbanMinLength && data.Length <= IbanMaxLength;
        }

        public static bool Valiate(string value)
        {
            Iban iban = TryParse(value);
            return iban != null ? iban.IsValid : false;
        }

        public static Iban TryParse(string value)
        {
            try
            {
                // Catches every exception from Parse, notably the FormatException from a
                // non-numeric checksum, and returns null instead.
                return Parse(value);
            }
            catch
            {
                return null;
            }
        }

        public static Iban TryParse(PositionSlice pos)
        {
            return TryParse(pos.GetSlice());
        }

        public static Iban Parse(PositionSlice pos)
        {
            return Parse(pos.GetSlice());
        }

        /// <summary>
        /// Returns null for a bad length or an unknown country code, but throws when the third and
        /// fourth characters are not digits. The country is checked against RegionInfo, not
        /// IbanTemplate, so a code without a template can still parse, and the checksum is taken as
        /// given.
        /// </summary>
        public static Iban Parse(string value)
        {
            if (!CanParse(value))
            {
                return null;
            }

            value = Clean(value);

            string countryCode = value.Substring(0, IbanCountryCodeLength).ToUpper();

            if (!IbanCountry.IsCountryCodeValid(countryCode))
            {
                return null;
            }

            ushort checksum = ushort.Parse(value.Substring(IbanCountryCodeLength, IbanChecksumLength));
            // Only the country code is upper-cased; the identification keeps its original case.
            string identification = value.Substring(IbanCountryCodeLength + IbanChecksumLength);

            return new Iban()
            {
                Country = countryCode,
                Checksum = checksum,
                Identification = identification,
            };
        }

        public static IEnumerable<Iban> Detect(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Length < IbanMinLength)
            {
                yield break;
            }

            LetterDigitNumberReader numberReader = new LetterDigitNumberReader(value, new IbanNumberValidator());

            // Each slice has already passed IbanNumberValidator, whose IsValid may have moved its
            // End; slices that still fail to parse are skipped silently.
            foreach (PositionSlice pos in numberReader.Read())
            {
                Iban iban = TryParse(pos);
                if (iban != null)
                {
                    yield return iban;
                }
            }
        }

        public static IEnumerable<Iban> ReadFile(string filepath, Encoding encoding)
        {
            // The iterator opens the file only when enumeration starts and closes it when
            // enumeration ends or is disposed; each line is scanned on its own, so an IBAN split
            // across two lines is not found.
            using (FileStream stream = File.OpenRead(filepath))
            {
                using (StreamReader reader = new StreamReader(stream, encoding))
                {
                    string line = null;

                    while ((line = reader.ReadLine()) != null)
                    {
                        foreach (Iban iban in Detect(line.Trim()))
                        {
                            yield return iban;
                        }
                    }
                }
            }
        }

        // https://de.wikipedia.org/wiki/Internationale_Bankkontonummer
        // [2 L][2 N][<= 30 L|N] = 34 L|N

        #region Constants

        private const ushort IbanMinLength = 10;
        /// <summary>
        /// 2 + 2 + 30 = 34; IbanMaxDetectionLength doubles this to 68, so a candidate in raw text
        /// can include the gaps between groups.
        /// </summary>
        private const ushort IbanMaxLength = IbanCountryCodeLength + IbanChecksumLength + IbanMaxIdentificationLength; // 2b + 2c + 30c = 34c
        private const ushort IbanMaxDetectionLength = IbanMaxLength * 2;
        private const ushort IbanCountryCodeLength = 2;
        private const ushort IbanChecksumLength = 2;
        private const ushort IbanMaxIdentificationLength = 30;
        private const ushort IbanMinChecksum = 2;
        private const ushort IbanMaxChecksum = 98;
        private const ushort IbanGroupLength = 4;
        private const char IbanGroupChar = ' ';

        #endregion

        /// <summary>
        /// Rules LetterDigitNumberReader applies while scanning: a candidate must begin with two
        /// upper-case letters of a known region and two digits, may continue with digits and
        /// upper-case letters, and may be broken only by spaces.
        /// </summary>
        private class IbanNumberValidator : ILetterDigitNumberValidator
        {
            public ushort MinLength => IbanMinLength;

            public ushort MaxLength => IbanMaxDetectionLength;

            public ushort StartSequenceLength => IbanCountryCodeLength + IbanChecksumLength;

            public bool IsolatedStartSequenceMandatory => true;

            public bool IsStartSequenceValid(string value)
            {
                return char.IsUpper(value[0]) && char.IsUpper(value[1]) &&
                        char.IsDigit(value[2]) && char.IsDigit(value[3]) &&
                        IbanCountry.IsCountryCodeValid(value.Substring(0, IbanCountryCodeLength));
            }

            public bool IsPositionValid(char value, string startSequence)
            {
                return char.IsDigit(value) || char.IsUpper(value);
            }

            public bool IsGapValid(char value, string startSequence)
            {
                return value == IbanGroupChar;
            }

            public bool IsValid(PositionSlice pos)
            {
                string slice = pos.GetSlice();

                string countryCode = slice.Substring(0, IbanCountryCodeLength);
                // Only countries with a template are accepted here, because the template supplies
                // the exact number of letters and digits.
                if (IbanTemplate.Templates.TryGetValue(countryCode, out IbanTemplate template))
                {
                    int remainingLength = template.Length;
                    int slicePos = 0;
                    // Counts letters and digits, skipping spaces, until the template length is
                    // used up. Example: for "CH93 0076 2011 6238 5295 7 next" and the CH length of
                    // 21, the 21st alphanumeric is the "7" at index 25, so End becomes Start + 26
                    // and the trailing text is cut off.
                    for (; slicePos < slice.Length; ++slicePos)
                    {
                        if (char.IsLetterOrDigit(slice[slicePos]))
                        {
                            --remainingLength;
                        }

                        if (remainingLength <= 0)
                        {
                            break;
                        }
                    }

                    // With too few alphanumerics, remainingLength stays above zero and the
                    // candidate is rejected with End unchanged.
                    if (remainingLength <= 0)
                    {
                        pos.End = pos.Start + slicePos + 1;
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
