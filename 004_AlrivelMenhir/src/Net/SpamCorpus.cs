using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// Token counts for one body of sample text. Each occurrence of a word adds one to its count.
    /// </summary>
    public class SpamCorpus
    {
        /// <summary>
        /// Separator line between samples in a content file. Only a line exactly equal to it is
        /// skipped; otherwise "SpamEntry" would be counted once per sample.
        /// </summary>
        public const string ContentDelimiter = "[SpamEntry]";
        /// <summary>
        /// A token starts with an ASCII letter and has at least two word characters. Trailing
        /// non-word characters are consumed but not captured. For example, "Hi 2nd x-ray" yields
        /// "Hi", "nd" and "ray".
        /// </summary>
        public const string TokenPattern = @"([a-zA-Z]\w+)\W*";

        private SortedDictionary<string, int> _tokens = new SortedDictionary<string, int>();

        /// <summary>
        /// Gets the tokens.
        /// </summary>
        /// <returns>
        /// The tokens.
        /// </returns>
        public SortedDictionary<string, int> Tokens
        {
            get
            {
                return _tokens;
            }
        }

        public SpamCorpus()
        {
        }

        public SpamCorpus(TextReader reader)
        {
            LoadFromReader(reader);
        }

        public SpamCorpus(string filepath)
        {
            LoadFromFile(filepath);
        }

        /// <summary>
        /// Load content from the given file.
        /// </summary>
        /// <param name="filepath">
        /// The archive file path.
        /// </param>
        public void LoadFromFile(string filepath)
        {
            LoadFromReader(new StreamReader(filepath));
        }

        /// <summary>
        /// Load content from the given text reader.
        /// </summary>
        /// <param name="reader">
        /// The text reader.
        /// </param>
        public void LoadFromReader(TextReader reader)
        {
            // Adds to the existing counts rather than replacing them. The reader is not disposed
            // here; the caller owns it.
            Regex regex = new Regex(TokenPattern, RegexOptions.Compiled);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line == ContentDelimiter)
                {
                    continue;
                }
                for (Match match = regex.Match(line); match.Success; match = match.NextMatch())
                {
                    string word = match.Groups[1].Value;
                    AddToken(word);
                }
            }
        }

        /// <summary>
        /// Add the given phrase (i.e., a word or a phrase) into the tokens.
        /// </summary>
        /// <param name="rawPhrases">
        /// The raw phrases.
        /// </param>
        public void AddToken(params string[] rawPhrases)
        {
            if (rawPhrases == null)
            {
                return;
            }
            foreach (string phrase in rawPhrases)
            {
                // Keys are case-sensitive, so "Free" and "free" are counted separately. A null
                // element throws, because SortedDictionary rejects null keys.
                if (_tokens.ContainsKey(phrase))
                {
                    _tokens[phrase]++;
                }
                else
                {
                    _tokens.Add(phrase, 1);
                }
            }
        }
    }
}
