/*
 * Holds a whole .properties file in memory as an ordered list of entries. Load reads every entry
 * through JavaPropertyReader into a fresh Items list, and Save writes Items back in order through
 * JavaPropertyWriter. IgnoreComments applies to the next Load or Save, so it must be set before
 * calling them.
 */
using System.Collections.Generic;
using System.IO;

namespace Alrivel.Grasshopper
{
    public class JavaPropertyDocument
    {
        #region constructors

        public JavaPropertyDocument() { }

        public JavaPropertyDocument(Stream document)
        {
            Load(document);
        }

        #endregion

        #region properties

        public bool IgnoreComments { get; set; }
        /// <summary>
        /// Null until the first Load, so Save must follow a Load.
        /// </summary>
        public List<JavaPropertyBase> Items { get; private set; }

        #endregion

        #region load

        public void Load(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                Load(stream);
            }
        }

        public void Load(Stream document)
        {
            Items = new List<JavaPropertyBase>();
            JavaPropertyReader reader = new JavaPropertyReader(document);

            // The same flag also sets the reader's IgnoreUnknown.
            reader.IgnoreUnknown = IgnoreComments;
            reader.IgnoreComments = IgnoreComments;

            while (reader.ReadProperty())
            {
                Items.Add(reader.CurrentProperty);
            }
        }

        #endregion

        #region save

        public void Save(string file)
        {
            // File.Create truncates an existing file.
            using (var stream = File.Create(file))
            {
                Save(stream);
            }
        }

        public void Save(Stream document)
        {
            JavaPropertyWriter writer = new JavaPropertyWriter(document);
            writer.IgnoreComments = IgnoreComments;

            foreach (JavaPropertyBase prop in Items)
            {
                writer.WriteProperty(prop);
            }
            // The writer is not disposed, as that would close the caller's stream.
            writer.Flush();
        }

        #endregion
    }
}
