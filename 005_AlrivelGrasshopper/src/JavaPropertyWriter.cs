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
        /// Objects that are neither comments nor values are skipped without an error.
        /// </summary>
        public void WriteProperty(JavaPropertyBase property)
        {
            if (property is JavaPropertyComment)
            {
                if (!IgnoreComments)
                {
                    // ToString is written as is; JavaPropertyComment does not override it here,
                    // and the comment marker was cropped when read.
                    this.WriteLine(property.ToString());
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
