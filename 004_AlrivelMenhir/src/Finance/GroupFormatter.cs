/*
 * Inserts a delimiter after every fixed number of characters, counting from the start or, with
 * reverse set, from the end by applying the Reverse extension before and after grouping.
 */
using System.Text;

using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Finance
{
    public class GroupFormatter
    {
        private readonly ushort _groupLength;
        private readonly char _groupDelimiter;
        private readonly bool _reverse;

        public GroupFormatter(ushort groupLength, char groupDelimiter, bool reverse = false)
        {
            _groupLength = groupLength;
            _groupDelimiter = groupDelimiter;
            _reverse = reverse;
        }

        public string Format(string value)
        {
            if (value == null)
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();
            if (_reverse)
            {
                value = value.Reverse();
            }

            for (int index = 0; index < value.Length; ++index)
            {
                // Index 0 is skipped so the output never starts with a delimiter; a group length
                // of 0 makes the modulo throw DivideByZeroException once a second character is
                // reached. Example: "CH9300762011623852957" with length 4 gives "CH93 0076 2011
                // 6238 5295 7".
                if (index != 0 && (index % _groupLength) == 0)
                {
                    builder.Append(_groupDelimiter);
                }

                builder.Append(value[index]);
            }

            // With reverse set, "1234567" and length 3 pass through "7654321" and "765 432 1" and
            // end as "1 234 567".
            return _reverse ? builder.ToString().Reverse() : builder.ToString();
        }
    }
}
