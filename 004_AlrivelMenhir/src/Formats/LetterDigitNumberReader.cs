/*
 * Scans text for identifiers made of a start sequence followed by letters, digits and single gap
 * characters. The validator decides which start sequences, characters, gaps and lengths are
 * allowed. Each run is grown greedily and must contain a digit. It is yielded when its length fits
 * and the validator's IsValid accepts it.
 */
using System;
using System.Collections.Generic;
using Alrivel.Menhir.Text;


namespace Alrivel.Menhir.Formats
{
    public class LetterDigitNumberReader
    {
        private readonly string _text;
        private readonly ILetterDigitNumberValidator _validator;
        public LetterDigitNumberReader(string text, ILetterDigitNumberValidator validator)
        {
            _text = text;
            _validator = validator;
        }
        public IEnumerable<PositionSlice> Read()
        {
            if (String.IsNullOrEmpty(_text))
                yield break;

            var readerPos = 0;
            // Keeping readerPos below Length minus StartSequenceLength makes the Substring below
            // always succeed.
            while (readerPos != -1 && (readerPos <= _text.Length - _validator.MinLength && readerPos < _text.Length - _validator.StartSequenceLength))
            {
                var startSequence = _text.Substring(readerPos, _validator.StartSequenceLength);
                if (_validator.IsStartSequenceValid(startSequence))
                {
                    // Together with the next check, a start sequence that directly follows a
                    // letter or digit is skipped, whatever value IsolatedStartSequenceMandatory
                    // has.
                    if (_validator.IsolatedStartSequenceMandatory && readerPos > 0 && Char.IsLetterOrDigit(_text[readerPos - 1]))
                    {
                        readerPos++;
                        continue;
                    }

                    if ((!_validator.IsolatedStartSequenceMandatory) && readerPos > 0 && Char.IsLetterOrDigit(_text[readerPos - 1]))
                    {
                        readerPos++;
                        continue;
                    }
                    var letterDigitSlice = new PositionSlice(_text, readerPos, readerPos + _validator.StartSequenceLength);
                    var searchLDN = (readerPos + _validator.StartSequenceLength);
                    var hasDigit = false;
                    var countLDN = _validator.StartSequenceLength;
                    // A gap is taken only when a valid character follows it, so a trailing gap or
                    // two gaps in a row end the run. Under the Swiss rules, "CHE-123.456.789" is
                    // read whole as 15 characters.
                    while (searchLDN < _text.Length && (_validator.IsPositionValid(_text[searchLDN], startSequence) || (_validator.IsGapValid(_text[searchLDN], startSequence) && ((searchLDN + 1) < _text.Length && _validator.IsPositionValid(_text[searchLDN + 1], startSequence)))))
                    {
                        if (!hasDigit)
                        {
                            hasDigit = Char.IsDigit(_text[searchLDN]);
                        }
                        searchLDN++;
                        ++countLDN;
                        // The loop stops one character past MaxLength, which leaves a run that the
                        // length check below rejects.
                        if (countLDN > _validator.MaxLength)
                        {
                            break;
                        }
                    }
                    if (hasDigit)
                    {
                        letterDigitSlice.End = searchLDN;

                        if (letterDigitSlice.Length >= _validator.MinLength && letterDigitSlice.Length <= _validator.MaxLength)
                        {
                            if (_validator.IsValid(letterDigitSlice))
                            {
                                readerPos = searchLDN = letterDigitSlice.Start + letterDigitSlice.Length;
                                yield return letterDigitSlice;
                                // Skips the character that ended the run.
                                readerPos++;
                                continue;
                            }
                        }
                        // A run that fails is skipped up to the next whitespace, so no start
                        // sequence inside it is tried.
                        while (readerPos < _text.Length)
                        {
                            if (Char.IsWhiteSpace(_text[readerPos]))
                                break;

                            readerPos++;
                        }
                    }
                }
                readerPos++;
            }
        }
    }
}
