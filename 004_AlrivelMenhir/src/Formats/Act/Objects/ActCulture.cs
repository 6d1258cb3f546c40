/*
 * Culture settings that ActSystem carries: display, native and ISO language names, plus an
 * ActDateTimeFormat.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Culture: {displayName}")]
    public class ActCulture
    {
        public string displayName { get; set; }
        public string name { get; set; }
        public string nativeName { get; set; }
        public string threeLetterISOLanguageName { get; set; }
        public string twoLetterISOLanguageName { get; set; }
        public ActDateTimeFormat dateTimeFormat { get; set; }
    }

    /// <summary>
    /// Holds date and time pattern strings only. Nothing here parses or formats dates with them.
    /// </summary>
    public class ActDateTimeFormat
    {
        public string fullDateTimePattern { get; set; }
        public string longDatePattern { get; set; }
        public string longTimePattern { get; set; }
        public string shortDatePattern { get; set; }
        public string shortTimePattern { get; set; }
        public string sortableDateTimePattern { get; set; }
    }
}
