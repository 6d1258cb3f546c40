/*
 * Carries the switches that pick which checks SpamDetector.Detect runs, and the verdict it
 * returns: a kind plus reason text naming the matched word, pattern or content-filter threshold.
 */
namespace Alrivel.Menhir.Net
{
    public struct DetectionConfiguration
    {
        public bool UsePatternFilter;
        public bool UseWordFilter;
        public bool UseContentFilter;

        /// <summary>
        /// True when all three flags are false; Detect then returns Unknown at once without
        /// checking anything.
        /// </summary>
        public bool UseNone
        {
            get => !UsePatternFilter && !UseWordFilter && !UseContentFilter;
        }
    }

    public struct DetectionResult
    {
        public SpamKind Kind;
        public string Reason;

        /// <summary>
        /// ProbableSpam counts as spam here, so a content-filter score of 0.7 already sets this
        /// flag; Unknown and NoSpam do not.
        /// </summary>
        public bool IsSpam
        {
            get => Kind == SpamKind.Spam || Kind == SpamKind.ProbableSpam;
        }

        public static DetectionResult Unknown()
        {
            return new DetectionResult
            {
                Kind = SpamKind.Unknown
            };
        }
        public static DetectionResult NoSpam(string reason)
        {
            return new DetectionResult
            {
                Kind = SpamKind.NoSpam,
                Reason = reason
            };
        }
        public static DetectionResult ProbableSpam(string reason)
        {
            return new DetectionResult
            {
                Kind = SpamKind.ProbableSpam,
                Reason = reason
            };
        }
        public static DetectionResult Spam(string reason)
        {
            return new DetectionResult
            {
                Kind = SpamKind.Spam,
                Reason = reason
            };
        }
    }
}
