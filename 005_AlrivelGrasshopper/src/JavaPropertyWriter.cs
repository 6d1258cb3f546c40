/*
 * Writes JavaPropertyBase entries to a stream through KeyValuePairWriter, with = as separator, one
 * line per entry.
 */
using System.IO;

namespace Alrivel.Grasshopper
{
    public class JavaPropertyWriter : KeyValuePairWriter
    {
        #region properties

        public bool IgnoreComments { get; set; }

        #endregion

        #region constructors

        public JavaPropertyWriter(Stream stream)
            : base(stream, "=", true)
        { }

        #endregion

        #region write

        /// <summary>
        /// Entries of any other subclass are skipped. Because only the first marker is written
        /// back, a comment read from a line starting with two backslashes is saved starting with !.
        /// </summary>
        public void WriteProperty(JavaPropertyBase property)
        {
            if (property is JavaPropertyComment)
            {
                if (!IgnoreComments)
                {
                    // The marker was cropped when read, so the first comment marker is put back.
                    this.WriteLine(JavaPropertyComment.CommentPattern[0] + ((JavaPropertyComment)property).Value);
                }
            }
            else if (property is JavaPropertyValue)
            {
                this.WritePair(((JavaPropertyValue)property).Pair);
            }
        }

        #endregion
    }
}
