using Alrivel.Menhir.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// Runs up to three filters in a fixed order and returns the first verdict reached: word lists,
    /// then wildcard patterns, then the content filter.
    /// </summary>
    public class SpamDetector
    {
        private readonly SpamFilter _contentFilter = new SpamFilter();

        /// <summary>
        /// These rule lists are public and edited in place. Pattern edits reach detection only
        /// after UpdatePatterns or Save rebuild the regex lists below.
        /// </summary>
        public readonly List<string> GoodWords = new List<string>();
        public readonly List<string> BadWords = new List<string>();
        public readonly List<string> GoodPatterns = new List<string>();
        public readonly List<string> BadPatterns = new List<string>();

        /// <summary>
        /// Compiled forms of GoodPatterns and BadPatterns, in the same order but without blank
        /// entries. Detect reads only these.
        /// </summary>
        private readonly List<Regex> GoodPatternRegexs = new List<Regex>();
        private readonly List<Regex> BadPatternRegexs = new List<Regex>();

        public void Reset()
        {
            GoodWords.Clear();
            BadWords.Clear();
            GoodPatterns.Clear();
            BadPatterns.Clear();
            UpdatePatterns();
            _contentFilter.Reset();
        }

        /// <summary>
        /// A null word or pattern stream leaves that list unchanged. The two content streams are
        /// wrapped in readers and disposed here, and must not be null.
        /// </summary>
        public void Load(Stream goodWordBase, Stream badWordBase, Stream goodPatternBase, Stream badPatternBase, Stream goodContentBase, Stream badContentBase, CancellationToken cancellationToken)
        {
            LoadBase(goodWordBase, GoodWords, cancellationToken);
            LoadBase(badWordBase, BadWords, cancellationToken);
            LoadBase(goodPatternBase, GoodPatterns, cancellationToken);
            LoadBase(badPatternBase, BadPatterns, cancellationToken);
            // Must follow the pattern loads, otherwise Detect keeps matching the previous set of
            // regexes.
            UpdatePatterns();
            using (StreamReader goodContentReader = new StreamReader(goodContentBase))
            using (StreamReader badContentReader = new StreamReader(badContentBase))
            {
                _contentFilter.Load(goodContentReader, badContentReader);
            }
        }

        public void UpdatePatterns()
        {
            RefillRegexPatterns(GoodPatternRegexs, GoodPatterns);
            RefillRegexPatterns(BadPatternRegexs, BadPatterns);
        }

        private void RefillRegexPatterns(List<Regex> regexList, List<string> patterns)
        {
            // Per-match timeout. A match that runs longer than 3 seconds makes IsMatch throw
            // RegexMatchTimeoutException instead of returning.
            TimeSpan delay = TimeSpan.FromMilliseconds(3000.0);
            regexList.Clear();
            foreach (string pattern in patterns)
            {
                if (!string.IsNullOrWhiteSpace(pattern))
                {
                    regexList.Add(new Regex(ConvertToRegexPattern(pattern), RegexOptions.IgnoreCase | RegexOptions.Compiled, delay));
                }
            }
        }

        /// <summary>
        /// Replaces the list with the trimmed, non-blank lines of the stream. A null stream or list
        /// returns before clearing, so the old entries stay. Disposing the reader also closes the
        /// stream.
        /// </summary>
        private void LoadBase(Stream baseStream, List<string> source, CancellationToken cancellationToken)
        {
            if (baseStream == null || source == null)
            {
                return;
            }

            source.Clear();
            using (StreamReader reader = new StreamReader(baseStream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Cancelling stops mid-file and keeps the lines read so far, so the list can
                    // end up partial.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    line = line.Trim();
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        source.Add(line);
                    }
                }
            }
        }

        /// <summary>
        /// Content bases have no save step, because FeedContent appends each sample to its file as
        /// it arrives.
        /// </summary>
        public void Save(Stream goodWordBase, Stream badWordBase, Stream goodPatternBase, Stream badPatternBase, CancellationToken cancellationToken)
        {
            SaveBase(goodWordBase, GoodWords, cancellationToken);
            SaveBase(badWordBase, BadWords, cancellationToken);
            SaveBase(goodPatternBase, GoodPatterns, cancellationToken);
            SaveBase(badPatternBase, BadPatterns, cancellationToken);
            // Rebuilding here applies pattern edits once they are saved, the same as
            // UpdatePatterns.
            RefillRegexPatterns(GoodPatternRegexs, GoodPatterns);
            RefillRegexPatterns(BadPatternRegexs, BadPatterns);
        }

        /// <summary>
        /// Writes one entry per line in UTF-8, with a byte order mark first, which LoadBase's
        /// reader skips. Blank entries are dropped. Disposing the writer also closes the stream.
        /// </summary>
        private void SaveBase(Stream baseStream, List<string> source, CancellationToken cancellationToken)
        {
            if (baseStream == null || source == null)
            {
                return;
            }

            using (StreamWriter writer = new StreamWriter(baseStream, Encoding.UTF8))
            {
                foreach (string entry in source)
                {
                    // Cancelling still disposes the writer, which flushes the lines already
                    // written. On a truncated file, only part of the list is left on disk.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    if (!string.IsNullOrWhiteSpace(entry))
                    {
                        writer.WriteLine(entry);
                    }
                }
            }
        }

        public void FeedGoodContent(string content, string goodSpamBasePath = null)
        {
            FeedContent(content, _contentFilter.Good, goodSpamBasePath);
        }

        public void FeedBadContent(string content, string badSpamBasePath = null)
        {
            FeedContent(content, _contentFilter.Bad, badSpamBasePath);
        }

        /// <summary>
        /// Adds the sample's tokens to the chosen corpus and recomputes all probabilities on every
        /// call. Null or empty content is ignored, and nothing is written.
        /// </summary>
        private void FeedContent(string content, SpamCorpus corpus, string spamBasePath = null)
        {
            if (corpus == null || string.IsNullOrEmpty(content))
            {
                return;
            }
            using (StringReader reader = new StringReader(content))
            {
                corpus.LoadFromReader(reader);
            }
            _contentFilter.CalculateProbabilities();
            if (spamBasePath != null)
            {
                // The delimiter line comes before each sample so the file reloads as separate
                // entries. SpamCorpus skips that line when tokenizing.
                File.AppendAllText(spamBasePath, $"{SpamCorpus.ContentDelimiter}{Environment.NewLine}{content}{Environment.NewLine}");
            }
        }

        /// <summary>
        /// Returns the first decision reached, checking good before bad within each filter. A good
        /// word therefore beats a bad word, and any word hit beats patterns and content. Empty
        /// input, or no filter enabled, gives Unknown.
        /// </summary>
        public DetectionResult Detect(string value, DetectionConfiguration config)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DetectionResult.Unknown();
            }
            if (config.UseNone)
            {
                return DetectionResult.Unknown();
            }
            // Turns line breaks and tabs into spaces, so an entry like "buy now" also matches
            // "buy\r\nnow". Replacing Environment.NewLine first turns a "\r\n" pair into one space
            // rather than two.
            value = value.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
            if (config.UseWordFilter)
            {
                foreach (string goodWord in GoodWords)
                {
                    if (value.Contains(goodWord, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return DetectionResult.NoSpam($"Word: {goodWord}");
                    }
                }
                foreach (string badWord in BadWords)
                {
                    if (value.Contains(badWord, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return DetectionResult.Spam($"Word: {badWord}");
                    }
                }
            }
            if (config.UsePatternFilter)
            {
                foreach (Regex goodPattern in GoodPatternRegexs)
                {
                    if (goodPattern.IsMatch(value))
                    {
                        return DetectionResult.NoSpam($"Pattern: {ConvertToPatternString(goodPattern)}");
                    }
                }
                foreach (Regex badPattern in BadPatternRegexs)
                {
                    if (badPattern.IsMatch(value))
                    {
                        return DetectionResult.Spam($"Pattern: {ConvertToPatternString(badPattern)}");
                    }
                }
            }
            if (config.UseContentFilter)
            {
                double probability = _contentFilter.Test(value);
                // The content filter only yields Spam or ProbableSpam. For example, 0.95 gives
                // Spam and 0.75 gives ProbableSpam. Anything under 0.7 falls through to Unknown,
                // never NoSpam.
                if (probability >= 0.9)
                {
                    return DetectionResult.Spam($"Content-Filter-probability >= 90%");
                }
                if (probability >= 0.7)
                {
                    return DetectionResult.ProbableSpam($"Content-Filter-probability >= 70%");
                }
            }
            return DetectionResult.Unknown();
        }

        /// <summary>
        /// Convert the given pattern string to an regular expression as a regex pattern.
        /// </summary>
        /// <param name="pattern">
        /// The pattern string.<br/>
        /// If the pattern starts (or ends) with the wildcard character '*',
        /// then the matched string might start (or end) with any strings.<br/>
        /// If the pattern does not start (or end) with the wildcard character '*',
        /// then the matched string should be start (or end) exactly with the pattern.<br/>
        /// Characters like '\', '^', '$' and '.' are escaped,
        /// and then the wildcard character '*' is replaced with "(.*)",
        /// and then wraps the pattern string with "^" at the beginning (unless the pattern starts with '*')
        /// and with "$" at the ending (unless the pattern ends with '*').<br/>
        /// For example, the resulting regex pattern strings of "*Bullsh*T*" will be "(.*)Bullsh(.*)T(.*)",
        /// the resulting regex pattern strings of "*Bullsh*T" will be "(.*)Bullsh(.*)T$",
        /// the resulting regex pattern strings of "Bullsh*T*" will be "^Bullsh(.*)T(.*)", and
        /// the resulting regex pattern strings of "Bullsh*T" will be "^Bullsh(.*)T$".
        /// </param>
        /// <returns>
        /// The regular expression pattern string.
        /// </returns>
        private static string ConvertToRegexPattern(string pattern)
        {
            // Escapes the literal text, then turns each escaped star "\*" into "(.*)". For example,
            // "buy*now" becomes "^buy(.*)now$" and "*free" becomes "(.*)free$". Spaces are escaped
            // too: "buy now" becomes "^buy\ now$".
            string regexPattern = Regex.Escape(pattern).Replace(Regex.Escape("*"), "(.*)");
            if (!pattern.StartsWith('*'))
            {
                regexPattern = regexPattern.Insert(0, "^");
            }
            if (!pattern.EndsWith('*'))
            {
                regexPattern = regexPattern.Insert(regexPattern.Length, "$");
            }
            return regexPattern;
        }

        /// <summary>
        /// Convert the given regular expression to pattern string.
        /// This method is the inverse function of ConvertToRegexPattern.
        /// </summary>
        /// <param name="regex">
        /// The compiled regular expression.
        /// </param>
        /// <returns>
        /// The pattern string.
        /// </returns>
        private static string ConvertToPatternString(Regex regex)
        {
            // Only used to build the Reason text of a match. For example, "^buy(.*)now$" turns back
            // into "buy*now".
            string regexString = regex.ToString().TrimStart('^');
            if (regexString.EndsWith('$'))
            {
                regexString = regexString.Substring(0, regexString.Length - 1);
            }
            return Regex.Unescape(regexString).Replace($"(.*)", "*");
        }
    }
}
