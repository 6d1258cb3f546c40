/*
 * Finds e-mail-like tokens in free text. Each '@' is widened to the run of non-whitespace
 * characters around it. That run is yielded as a PositionSlice when its length lies between
 * MinLength and MaxLength and the optional dot and single-'@' checks pass. Scanning resumes after
 * the end of each run, so a token is examined only once, however many '@' it holds.
 */
using System;
using System.Collections.Generic;
using Alrivel.Menhir.Text;


namespace Alrivel.Menhir.Formats
{
    public class EmailAddressReader
    {
        private readonly string _text;
        private const char AtDelimiter = '@';
        private const char DomainDot = '.';
        private const int DefaultMinLength = 3;
        private const int DefaultMaxLength = 99;

        public int MinLength { get; private set; }

        public int MaxLength { get; private set; }

        public bool CheckExistingDomainDot { get; set; } = true;

        public bool CheckSingleAt { get; set; } = true;

        /// <summary>
        /// When a bound is null it falls back to 3 or 99 characters.
        /// </summary>
        public EmailAddressReader(string text, int? minLength = default(int?), int? maxLength = default(int?))
        {
            _text = text;
            MinLength = minLength ?? DefaultMinLength;
            MaxLength = maxLength ?? DefaultMaxLength;
        }
        public IEnumerable<PositionSlice> Read()
        {
            if (String.IsNullOrEmpty(_text))
                yield break;

            var readerPos = _text.IndexOf(AtDelimiter);

            // An '@' within the last MinLength characters ends the scan. With the default of 3, an
            // '@' at index 7 of a 10-character text is never examined, because 7 is not below 10
            // minus 3.
            while (readerPos != -1 && readerPos < _text.Length - MinLength)
            {
                int startPos = SearchBeginOfAddress(readerPos);
                int endPos = SearchEndOfAddress(readerPos);
                // endPos always exceeds readerPos because '@' is not whitespace, so this check
                // rejects only an '@' at the start of its token.
                if (startPos < readerPos && endPos > readerPos)
                {
                    var candidateLength = endPos - startPos;
                    if (candidateLength >= MinLength && candidateLength <= MaxLength)
                    {
                        var ok = true;
                        if (CheckExistingDomainDot)
                        {
                            // Looks for a '.' anywhere between the '@' and the end of the token,
                            // so "a@b." also passes.
                            ok = HasDotDelimiter(readerPos, endPos);
                        }
                        if (ok && CheckSingleAt)
                        {
                            ok = HasSingleAt(readerPos, startPos, endPos);
                        }
                        if (ok)
                        {
                            yield return new PositionSlice(_text, startPos, endPos);
                        }
                    }
                }
                readerPos = _text.IndexOf(AtDelimiter, endPos);
            }
        }
        private bool HasSingleAt(int readerPos, int startPos, int endPos)
        {
            var result = _text.IndexOf(AtDelimiter, startPos, readerPos - startPos);
            if (result != -1)
                return false;
            result = _text.IndexOf(AtDelimiter, readerPos + 1, endPos - readerPos - 1);
            return (result == -1);
        }
        private bool HasDotDelimiter(int readerPos, int endPos)
        {
            var result = _text.IndexOf(DomainDot, readerPos, endPos - readerPos);
            return (result != -1);
        }
        /// <summary>
        /// Returns the index of the token's first character, which is either the start of the text
        /// or the character after a whitespace.
        /// </summary>
        private int SearchBeginOfAddress(int pos)
        {
            while (pos > 0 && !Char.IsWhiteSpace(_text[pos - 1]))
            {
                pos--;
            }
            return pos;
        }
        /// <summary>
        /// Returns the exclusive end of the token, which is the index of the first whitespace or
        /// the text length.
        /// </summary>
        private int SearchEndOfAddress(int pos)
        {
            while (pos < _text.Length && !Char.IsWhiteSpace(_text[pos]))
            {
                pos++;
            }
            return pos;
        }
    }
}
