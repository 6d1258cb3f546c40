/*
 * Keeps a start and end offset into a text and cuts out the substring between them on demand. A
 * value assigned to Slice takes the place of that substring.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Text
{
    [DebuggerDisplay("Position: {Start} - {End} | Length: {Length}")]    
    public class PositionSlice
    {
        /// <summary>
        /// While this is null, Slice computes a new substring on each read.
        /// </summary>
        private object _slice;

        public PositionSlice(string text, int start, int end)
        {
            this.Text = text;
            this.Start = start;
            this.End = end;
        }

        public string Text { get; private set; }
        public int Start { get; private set; }
        /// <summary>
        /// End can change after construction, and Length and GetSlice follow it.
        /// </summary>
        public int End { get; internal set; }
        public int Length => End - Start;

        public object Slice
        {
            get { return _slice ?? GetSlice(); }
            set { _slice = value; }
        }

        public string GetSlice()
        {
            var length = Length;
            // A span with End at or before Start yields an empty string instead of throwing; for
            // example, start 5 and end 3 give length -2.
            return length > 0 ? Text.Substring(Start, length) : string.Empty;
        }

    }
}
