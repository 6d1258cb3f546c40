using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// A Bayesian content filter after Paul Graham's "A Plan for Spam": each token known from the
    /// good and bad samples gets a spam probability, and a text is rated by combining the
    /// probabilities of its most telling tokens.
    /// </summary>
    public class SpamFilter
    {
        /// <summary>Good occurrences weigh double, to keep false positives down.</summary>
        private const int GoodTokenWeight = 2;
        /// <summary>The number of tokens, those farthest from 0.5, that decide the rating.</summary>
        private const int InterestingTokenCount = 15;
        private const double UnknownTokenProbability = 0.4;
        private const double MinProbability = 0.01;
        private const double MaxProbability = 0.99;

        private Dictionary<string, double> _probabilities = new Dictionary<string, double>();

        public SpamFilter()
        {
            Reset();
        }

        public SpamCorpus Good { get; private set; }

        public SpamCorpus Bad { get; private set; }

        /// <summary>
        /// Forgets both samples and all probabilities.
        /// </summary>
        public void Reset()
        {
            Good = new SpamCorpus();
            Bad = new SpamCorpus();
            _probabilities = new Dictionary<string, double>();
        }

        /// <summary>
        /// Replaces both samples with the texts of the readers and computes the probabilities.
        /// </summary>
        public void Load(TextReader good, TextReader bad)
        {
            Good = new SpamCorpus(good);
            Bad = new SpamCorpus(bad);
            CalculateProbabilities();
        }

        public void CalculateProbabilities()
        {
            var probabilities = new Dictionary<string, double>();
            double goodTotal = Math.Max(1, Good.Tokens.Values.Sum());
            double badTotal = Math.Max(1, Bad.Tokens.Values.Sum());
            foreach (string token in Good.Tokens.Keys.Union(Bad.Tokens.Keys))
            {
                int good, bad;
                Good.Tokens.TryGetValue(token, out good);
                Bad.Tokens.TryGetValue(token, out bad);
                double goodRate = Math.Min(1, GoodTokenWeight * good / goodTotal);
                double badRate = Math.Min(1, bad / badTotal);
                double probability = badRate / (goodRate + badRate);
                probabilities[token] = Math.Max(MinProbability, Math.Min(MaxProbability, probability));
            }
            _probabilities = probabilities;
        }

        /// <summary>
        /// The probability, 0 to 1, that the text is spam.
        /// </summary>
        public double Test(string text)
        {
            var probabilities = _probabilities;
            var tokens = new HashSet<string>();
            for (Match match = Regex.Match(text ?? string.Empty, SpamCorpus.TokenPattern); match.Success; match = match.NextMatch())
            {
                tokens.Add(match.Groups[1].Value);
            }
            var interesting = tokens
                .Select(token => probabilities.TryGetValue(token, out double p) ? p : UnknownTokenProbability)
                .OrderByDescending(p => Math.Abs(p - 0.5))
                .Take(InterestingTokenCount)
                .ToList();
            if (interesting.Count == 0)
                return 0;

            double spam = 1, ham = 1;
            foreach (double p in interesting)
            {
                spam *= p;
                ham *= 1 - p;
            }
            return spam / (spam + ham);
        }
    }
}
