/*
 * Reads a .properties stream line by line on top of KeyValuePairReader, with = as separator. Each
 * accepted line becomes a JavaPropertyComment or a JavaPropertyValue, exposed through
 * CurrentProperty.
 */
using System.IO;

namespace Alrivel.Grasshopper
{
    public class JavaPropertyReader : KeyValuePairReader
    {
        #region properties

        public bool IgnoreComments { get; set; }
        public JavaPropertyBase CurrentProperty { get; private set; }

        #endregion

        #region constructors

        public JavaPropertyReader(Stream stream)
            : base(stream, "=", true)
        { }

        #endregion

        #region read properties

        /// <summary>
        /// Comment lines are dropped only when IgnoreComments is set; otherwise they reach
        /// ReadProperty, with or without a separator.
        /// </summary>
        protected override bool IgnoreLine(string line)
	    {
            bool ignore = base.IgnoreLine(line);
            
            if (IgnoreComments)
	        {
                return ignore || JavaPropertyComment.IsComment(line);
	        }

            return ignore && !JavaPropertyComment.IsComment(line);
	    }

        public virtual bool ReadProperty()
	    {
            // The comment check uses the raw CurrentLine, so a comment that also contains =
            // becomes a comment entry, not a pair. CurrentProperty keeps its last value once this
            // returns false.
            if (ReadPair())
            {
                if (JavaPropertyComment.IsComment(CurrentLine))
                {
                    CurrentProperty = new JavaPropertyComment(CurrentLine);
                }
                else
                {
                    CurrentProperty = new JavaPropertyValue(Current);
                }

                return true;
            }

            return false;
	    }

        #endregion
    }
}
