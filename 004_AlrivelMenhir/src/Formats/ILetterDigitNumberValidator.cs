using Alrivel.Menhir.Text;

namespace Alrivel.Menhir.Formats
{
    /// <summary>
    /// Rules that LetterDigitNumberReader follows to find one kind of token in free text.
    /// </summary>
    public interface ILetterDigitNumberValidator
    {
        /// <summary>
        /// Shortest and longest token, counted with gaps and separators.
        /// </summary>
        ushort MinLength { get; }

        ushort MaxLength { get; }

        /// <summary>
        /// Number of characters handed to IsStartSequenceValid, e.g. 2 for a country code.
        /// </summary>
        ushort StartSequenceLength { get; }

        /// <summary>
        /// Whether the start sequence must not follow a letter or digit.
        /// </summary>
        bool IsolatedStartSequenceMandatory { get; }

        bool IsStartSequenceValid(string value);

        bool IsPositionValid(char value, string startSequence);

        /// <summary>
        /// Whether the character may stand between two valid positions without ending the token.
        /// </summary>
        bool IsGapValid(char value, string startSequence);

        /// <summary>
        /// Final check of a whole token; it may move the slice end or store a parsed value in it.
        /// </summary>
        bool IsValid(PositionSlice pos);
    }
}
