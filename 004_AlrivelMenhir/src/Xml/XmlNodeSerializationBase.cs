/*
 * Base for types that read and write themselves through IXmlSerializable. Clean resets state on
 * construction and at the start of each ReadXml. Protected helpers read attributes with type
 * conversion and move the reader to the next element. WriteXml writes nothing unless overridden.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Alrivel.Menhir.Xml
{
    public abstract class XmlNodeSerializationBase : IXmlSerializable
    {
        public abstract void Clean();

        /// <summary>
        /// Clean runs before the derived constructor body, so it must not rely on anything that
        /// body sets.
        /// </summary>
        protected XmlNodeSerializationBase()
        {
            Clean();
        }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            Clean();
            // A reader that has not started yet is advanced to its first node.
            if (reader.NodeType == XmlNodeType.None) reader.Read();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
        }

        protected T ReadAttribute<T>(XmlReader reader, string name) where T : IConvertible
        {
            // A missing attribute converts null, which throws for value types such as int.
            return (T) Convert.ChangeType(TryReadAttribute(reader, name, null), typeof (T));
        }
        protected object TryReadAttribute(XmlReader reader, string name, object defaultValue)
        {
            return reader.GetAttribute(name) ?? defaultValue;
        }
        protected T TryReadAttribute<T>(XmlReader reader, string name, T defaultValue = default(T))
            where T : IConvertible
        {
            var value = TryReadAttribute(reader, name, null);
            return value == null ? defaultValue : (T) Convert.ChangeType(value, typeof (T));
        }
        protected void TryWriteAttribute(XmlWriter writer, string name, object value)
        {
            if (value != null)
            {
                var s = value.ToString();
                // Null or empty values are skipped, and no attribute is written for them.
                if (s != string.Empty) writer.WriteAttributeString(name, s);
            }
        }
        protected bool MoveToNextElement(XmlReader reader)
        {
            while (!reader.EOF && reader.Read())
            {
                // Stops with true on the next start element and false at end of input; only the
                // Element test decides the outcome.
                if (reader.NodeType != XmlNodeType.Comment && reader.NodeType != XmlNodeType.EndElement &&
                    reader.NodeType == XmlNodeType.Element)
                    return true;
            }
            return false;
        }
    }
}
