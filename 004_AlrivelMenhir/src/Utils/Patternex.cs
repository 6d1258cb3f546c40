/*
 * Extracts values from text using a small pattern language. A pattern holds one @value@ marker,
 * and the text before and after it describes what must precede and follow each value. Matches
 * splits the pattern at the marker and ParseProcessPattern turns each side into a list of
 * matchers: literal text, character classes, or groups of alternatives. PatternProcessor then
 * finds the prefix series, and after it the first postfix series, and the text between them is
 * yielded. Scanning resumes after the postfix, so values never overlap. Character runs are taken
 * greedily without backtracking.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Utils
{
    public class Patternex
    {
        private const char PlaceholderIndicator = '@';
        private const char InversionIndicator = '!';
        private const char GroupIndicator = '|';
        private const string ValueKeyword = "value";
        private const string NewLineKeyword = "nl";
        private const string SpaceKeyword = "sp";
        private const string WhiteSpaceKeyword = "wsp";
        private const string SymbolKeyword = "sym";
        private const string PunctuationKeyword = "pct";
        private const string LetterKeyword = "let";
        private const string DigitKeyword = "num";

        /// <summary>
        /// nl covers only CR and LF, while sp covers every other whitespace character, tabs
        /// included; wsp covers both.
        /// </summary>
        private static readonly Func<char, bool> _isNewlineFunc = x => x == '\r' || x == '\n';
        private static readonly Func<char, bool> _isSpaceFunc = x => char.IsWhiteSpace(x) && x != '\r' && x != '\n';
        private static readonly Func<char, bool> _isWhitespaceFunc = x => char.IsWhiteSpace(x);
        private static readonly Func<char, bool> _isSymbolFunc = x => char.IsSymbol(x);
        private static readonly Func<char, bool> _isPunctuationFunc = x => char.IsPunctuation(x);
        private static readonly Func<char, bool> _isLetterFunc = x => char.IsLetter(x);
        private static readonly Func<char, bool> _isDigitFunc = x => char.IsDigit(x);
        /// <summary>
        /// Found case-insensitively, and only its first occurrence splits the pattern.
        /// </summary>
        private const string ValuePlaceholder = "@value@";

        public static bool IsMatch(string input, string pattern)
        {
            return Matches(input, pattern).Any();
        }

        public static IEnumerable<PatternMatch> Matches(string input, string pattern)
        {
            // Null or empty input or pattern, or a pattern without the marker, yields nothing.
            if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(pattern))
                yield break;

            int index = pattern.IndexOf(ValuePlaceholder, StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
                yield break;
            
            var prefix = pattern.Substring(0, index);
            var postfix = pattern.Substring(index + ValuePlaceholder.Length);
            var prefixList = ParseProcessPattern(prefix);
            var postfixList = ParseProcessPattern(postfix);
                
            int startAt = 0;
            while (startAt < input.Length)
            {
                // An empty prefix becomes a zero-length position at startAt. Passing the empty
                // list to ProcessAsSeries would instead report a position past the end of the
                // input.
                var valuePrefix = prefixList.Count == 0 ? new PatternPosition(startAt, startAt, 0) : PatternProcessor.ProcessAsSeries(input, startAt, prefixList);
                if (valuePrefix == null)
                    break;
                
                // The postfix search slides forward from the prefix end, so the value stops at the
                // first postfix occurrence. An empty postfix returns End = input.Length + 1 with
                // Cut 1, which extends the value to the end of the input.
                var valuePostfix = PatternProcessor.ProcessAsSeries(input, valuePrefix.End, postfixList);
                if (valuePostfix == null)
                    break;

                if (valuePostfix.End > valuePrefix.End)
                {
                    // End - Cut is where the postfix began, so the postfix itself is excluded. For
                    // example, ";" found at 3 gives End 4 and Cut 1, so the value length is 4 - 2
                    // - 1 = 1.
                    var text = input.Substring(valuePrefix.End, valuePostfix.End - valuePrefix.End - valuePostfix.Cut);
                    yield return new PatternMatch(text, valuePrefix.End);
                    startAt = valuePostfix.End;
                }
                else
                {
                    // This moves the scan on by one character so the loop always makes progress.
                    startAt++;
                }
            } 
        }

        private static List<IProcessPattern> ParseProcessPattern(string value)
        {
            var patterns = new List<IProcessPattern>();

            var patternsRough = value.Split(new[] { PlaceholderIndicator }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var patternRough in patternsRough)
            {
                var groupPattern = new GroupProcessPattern();

                var patternsFine = patternRough.Split(new[] { GroupIndicator }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string patternFine in patternsFine)
                {
                    string patternText = patternFine;
                    // TrimStart removes every leading '!', so "!!num" is read as an inverted num.
                    bool inverted = patternText.StartsWith(InversionIndicator);
                    if(inverted)
                        patternText = patternText.TrimStart(InversionIndicator);

                    if (patternText.IsSame(NewLineKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsNewline", _isNewlineFunc, inverted));
                    else if (patternText.IsSame(SpaceKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsSpace", _isSpaceFunc, inverted));
                    else if (patternText.IsSame(WhiteSpaceKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsWhitespace", _isWhitespaceFunc, inverted));
                    else if (patternText.IsSame(SymbolKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsSymbol", _isSymbolFunc, inverted));
                    else if (patternText.IsSame(PunctuationKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsPunctuation", _isPunctuationFunc, inverted));
                    else if (patternText.IsSame(LetterKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsLetter", _isLetterFunc, inverted));
                    else if (patternText.IsSame(DigitKeyword))
                        groupPattern.Patterns.Add(new CharProcessPattern("IsDigit", _isDigitFunc, inverted));
                    else if (!string.IsNullOrEmpty(patternFine))
                        groupPattern.Patterns.Add(new TextProcessPattern(patternFine));
                }

                if (groupPattern.Patterns.Count == 1)
                    patterns.Add(groupPattern.Patterns[0]);
                else if (groupPattern.Patterns.Count > 1)
                    patterns.Add(groupPattern);
            }

            return patterns;
        }

        /// <summary>
        /// Next returns the number of characters consumed at offset, with zero or less meaning no
        /// match. Callers check bounds, so offset is always inside the input.
        /// </summary>
        private interface IProcessPattern
        {
            int Next(string input, int offset);
        }

        private class PatternProcessor
        {
            /// <summary>
            /// Searches for the first offset at or after the given one where every pattern matches
            /// back to back. It returns Start as that offset, End as just past the match, and Cut
            /// as the match length.
            /// </summary>
            public static PatternPosition ProcessAsSeries(string input, int offset, IList<IProcessPattern> patterns)
            {
                // An empty list stands for "to the end of input": End = input.Length + 1 and Cut 1
                // put the value end exactly at input.Length.
                if (patterns?.Count == 0)
                    return new PatternPosition(offset, input.Length + 1, 1);

                int localOffset = 0;
                for (int index = 0; index < patterns.Count; index++)
                {
                    var pattern = patterns[index];
                    if (offset + localOffset >= input.Length)
                    {
                        // A trailing non-inverted wsp may also match the end of the input. For
                        // "key=@value@@wsp@" on "key=abc", the search reaches offset 7 = Length
                        // and returns (7, 8, 1), so the value is Substring(4, 3) = "abc".
                        if (index == patterns.Count - 1 && IsWhitespacePattern(pattern))
                            return new PatternPosition(offset, input.Length + 1, 1);

                        return null;
                    }
                        
                        
                    var patternResult = pattern.Next(input, offset + localOffset);
                    // On failure the start moves one character forward and the series restarts at
                    // the first pattern; -1 becomes 0 after the loop increment.
                    if (patternResult <= 0)
                    {
                        offset++;
                        localOffset = 0;
                        index = -1;
                    }
                    else
                    {
                        localOffset += patternResult;
                    }
                }

                return new PatternPosition(offset, offset + localOffset, localOffset);
            }

            /// <summary>
            /// Used for groups. At each position it tries the alternatives in order, and the first
            /// success is consumed before retrying from the first alternative. It stops once every
            /// alternative has failed in a row. For example, "let|num" on "ab12-" consumes "ab",
            /// then "12", then fails twice at '-', giving Cut 4. It returns null if nothing was
            /// consumed.
            /// </summary>
            public static PatternPosition ProcessAsLongAsPossible(string input, int offset, IList<IProcessPattern> patterns)
            {
                if (patterns?.Count == 0)
                    return new PatternPosition(offset, input.Length + 1, 1);

                int localOffset = 0;
                int resetCount = 0;
                for (int index = 0; index < patterns.Count; index++)
                {
                    var pattern = patterns[index];
                    if (offset + localOffset >= input.Length)
                    {
                        // Running out of input after some characters were consumed ends the group
                        // with what it has.
                        if (localOffset > 0)
                            break;

                        if (index == patterns.Count - 1 && IsWhitespacePattern(pattern))
                            return new PatternPosition(offset, input.Length + 1, 1);

                        return null;
                    }

                    var patternResult = pattern.Next(input, offset + localOffset);
                    if (patternResult <= 0)
                    {
                        resetCount++;
                        // Every alternative has failed at the same position, so the run ends here.
                        if (resetCount == patterns.Count)
                            break;

                        if (index == patterns.Count)
                            index = -1;
                    }
                    else
                    {
                        // Success resets the failure count and restarts at the first alternative
                        // at the new position.
                        resetCount = 0;
                        index = -1;
                        localOffset += patternResult;
                    }
                }

                return localOffset > 0 ? new PatternPosition(offset, offset + localOffset, localOffset) : null;
            }

            /// <summary>
            /// Compares the delegate by reference to the shared wsp function, so only a
            /// non-inverted wsp qualifies, not sp or nl.
            /// </summary>
            private static bool IsWhitespacePattern(IProcessPattern pattern)
            {
                var charPattern = pattern as CharProcessPattern;
                return charPattern != null && !charPattern.Inverted && charPattern.Validation == _isWhitespaceFunc;
            }
        }

        [DebuggerDisplay("{Start} til {End} cut {Cut}")]
        private class PatternPosition
        {
            public PatternPosition(int start, int end, int cut)
            {
                this.Start = start;
                this.End = end;
                this.Cut = cut;
            }

            public int Start { get; }
            public int End { get; }
            public int Cut { get; }
        }

        [DebuggerDisplay("Group Pattern {Patterns.Count}")]
        private class GroupProcessPattern : IProcessPattern
        {
            /// <summary>
            /// A group that consumes nothing reports 0, which callers treat as no match.
            /// </summary>
            public int Next(string input, int offset)
            {
                return PatternProcessor.ProcessAsLongAsPossible(input, offset, Patterns)?.Cut ?? 0;
            }

            public List<IProcessPattern> Patterns { get; } = new List<IProcessPattern>();
        }
        
        [DebuggerDisplay("Process-Pattern {Text}")]
        private class TextProcessPattern : IProcessPattern
        {
            public string Text { get; }

            public TextProcessPattern(string text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Returns the literal's length when the text at offset matches by IsSame, or -1 when
            /// it differs or would run past the end.
            /// </summary>
            public int Next(string input, int offset)
            {
                return offset + this.Text.Length <= input.Length && input.Substring(offset, this.Text.Length).IsSame(this.Text) ? this.Text.Length : -1;
            }
        }

        [DebuggerDisplay("Char-Pattern {Name} Inverted:{Inverted}")]
        private class CharProcessPattern : IProcessPattern
        {
            public string Name { get; }
            public bool Inverted { get; }
            public Func<char, bool> Validation { get; }

            public CharProcessPattern(string name, Func<char, bool> validation, bool inverted)
            {
                Name = name;
                Validation = validation ?? throw new ArgumentNullException();
                Inverted = inverted;
            }

            protected virtual bool IsValid(char value)
            {
                return Inverted ? !Validation(value) : Validation(value);
            }

            /// <summary>
            /// Consumes the whole run of characters that pass the test, possibly inverted. For
            /// example, num on "123a" returns 3. This makes two adjacent identical classes unable
            /// to split a run between them.
            /// </summary>
            public int Next(string input, int offset)
            {
                bool isValid = IsValid(input[offset]);
                if (!isValid)
                    return -1;

                int count = 1;
                while (isValid)
                {
                    offset++;
                    if (offset >= input.Length)
                        return count;

                    isValid = IsValid(input[offset]);
                    if(isValid)
                        count++;
                }

                return count;
            }
        }
    }

    [DebuggerDisplay("Match: {Value} at {Position}")]
    public class PatternMatch
    {
        public PatternMatch(string value, int position)
        {
            Value = value;
            Position = position;
        }

        public int Position { get; private set; }
        public string Value { get; private set; }
    }
}
