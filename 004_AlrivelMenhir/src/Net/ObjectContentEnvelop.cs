/*
 * Packs an object into a transport envelope and unpacks it again. Set serializes the content with
 * BinaryFormatter, optionally gzips and encrypts it, and stores the MD5 hash of the resulting
 * bytes. Get reverses those steps in opposite order, after first checking the hash. Its type
 * binder limits which types may come back out. The envelope itself becomes XML or JSON text
 * through the static Serialize and Deserialize methods.
 */
using Alrivel.Menhir.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Json;
using System.IO.Compression;

namespace Alrivel.Menhir.Net
{
    public class ObjectContentEnvelop
    {
        public String SessionId { get; set; }

        /// <summary>
        /// The content bytes after any compression and encryption; null when no content was set.
        /// </summary>
        public Byte[] Data { get; set; }

        /// <summary>
        /// Covers the final Data bytes, so Get can check it before decrypting.
        /// </summary>
        public String Hash { get; set; }

        /// <summary>
        /// Set writes these flags and Get reads them to decide which steps to undo; they must
        /// travel with Data.
        /// </summary>
        public Boolean IsEncrypted { get; set; }

        public Boolean IsCompressed { get; set; }


        /// <summary>
        /// Virtual, so a subclass can change the content format, but DeserializeContent must then
        /// read that same format.
        /// </summary>
        protected virtual void SerializeContent(Object content, Stream stream)
        {
            var formatter = new BinaryFormatter();
            formatter.Serialize(stream, content);
        }

        protected virtual Object DeserializeContent(Stream stream)
        {
            // The content comes from the network, so only the types that requests and responses
            // carry are bound.
            var formatter = new BinaryFormatter { Binder = new ContentBinder() };
            return formatter.Deserialize(stream);
        }

        /// <summary>
        /// Binds this library's own types, exceptions, enums, simple values and arrays, lists and
        /// pairs of them; any other type throws a SerializationException.
        /// </summary>
        private sealed class ContentBinder : SerializationBinder
        {
            /// <summary>
            /// Throwing here stops deserialization before any instance of a rejected type is
            /// created.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Assembly.Load(assemblyName).GetType(typeName);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException(string.Format("Type '{0}' is not allowed in an envelop.", typeName));
                return type;
            }

            /// <summary>
            /// Checks recursively. For List&lt;KeyValuePair&lt;string, int&gt;&gt; it checks
            /// List&lt;&gt;, then KeyValuePair&lt;,&gt;, then string and int, and all pass.
            /// Dictionary&lt;string, int&gt; fails because its generic definition is not listed.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    return (definition == typeof(List<>) || definition == typeof(KeyValuePair<,>) || definition == typeof(Nullable<>))
                        && type.GetGenericArguments().All(IsAllowed);
                }
                return type.Assembly == typeof(ObjectContentEnvelop).Assembly
                    || type.IsPrimitive || type.IsEnum || typeof(Exception).IsAssignableFrom(type)
                    || type == typeof(object) || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || type.FullName == "System.Collections.ListDictionaryInternal";
            }
        }


        public enum Format { Xml, Json }

        public static Byte[] Serialize(ObjectContentEnvelop envelop, Encoding encoding, Format format)
        {
            using (var ms = new MemoryStream())
            {
                // The writer is not disposed before ToArray, so the explicit Flush below is what
                // moves buffered text into ms.
                using (var writer = new StreamWriter(ms, encoding, 1024, true))
                {
                    if (format == Format.Json)
                    {
                        var serializer = new JsonSerializer();
                        writer.Write(serializer.Serialize(envelop));
                    }
                    else if (format == Format.Xml)
                    {
                        var serializer = new XmlSerializer(typeof(ObjectContentEnvelop));
                        serializer.Serialize(writer, envelop);
                    }
                    else
                        throw new NotSupportedException(string.Format("Format '{0}' is not supported.", format));

                    // Without this, text still in the writer's buffer would be missing from the
                    // returned bytes.
                    writer.Flush();
                    ms.Position = 0;
                    return ms.ToArray();
                }
            }
        }

        public static ObjectContentEnvelop Deserialize(Byte[] envelop, Encoding encoding, Format format)
        {
            using (var ms = new MemoryStream(envelop))
            {
                // Byte-order-mark detection is on, so a BOM in the bytes overrides the encoding
                // passed in.
                using (var reader = new StreamReader(ms, encoding, true, 1024, true))
                {
                    if (format == Format.Json)
                    {
                        var serializer = new JsonSerializer();
                        return serializer.Deserialize<ObjectContentEnvelop>(reader.ReadToEnd());
                    }
                    else if (format == Format.Xml)
                    {
                        var serializer = new XmlSerializer(typeof(ObjectContentEnvelop));
                        return (ObjectContentEnvelop)serializer.Deserialize(reader);
                    }
                    else
                        throw new NotSupportedException(string.Format("Format '{0}' is not supported.", format));
                }
            }
        }

        /// <summary>
        /// Copies only SessionId, giving a blank envelope for a reply in the same session.
        /// </summary>
        public ObjectContentEnvelop CreateSessionEnvelop()
        {
            return new ObjectContentEnvelop
            {
                SessionId = this.SessionId
            };
        }


        public virtual void Set(object content, Boolean useCompression = false, String cryptKey = null)
        {
            // Resets every field first, so a reused envelope keeps nothing from earlier content.
            // With null content, Data and Hash stay null and Get returns null.
            this.Data = null;
            this.Hash = null;
            this.IsEncrypted = false;
            this.IsCompressed = false;

            if (content != null)
            {
                using (var ms = new MemoryStream())
                {
                    // serialisiere die Daten
                    Stream contentStream = useCompression ? new GZipStream(ms, CompressionMode.Compress, true) : (Stream)ms;
                    SerializeContent(content, contentStream);

                    if (useCompression)
                    {
                        // This Close must come before ToArray, otherwise the compressed bytes
                        // would be incomplete.
                        contentStream.Close();
                        this.IsCompressed = true;
                    }

                    ms.Position = 0;
                    this.Data = ms.ToArray();

                    // verschlüssele die Daten
                    if (!String.IsNullOrEmpty(cryptKey))
                    {
                        var crypter = new RijndaelCrypter(cryptKey);
                        this.Data = crypter.Encrypt(this.Data);
                        this.IsEncrypted = true;
                    }

                    // ermittle den Hash
                    this.Hash = Hasher.Md5.Calculate(this.Data);
                }
            }
        }

        public virtual object Get(String cryptKey = null)
        {
            // Empty or missing Data returns null without checking the hash, which matches
            // Set(null).
            if (Data == null || Data.Length == 0)
                return null;

            // prüfe Hash
            if (Hasher.Md5.Calculate(Data) != this.Hash)
                throw new Exception("Hashes from Data differ. Encrypted data meight be changed without changing hash.");

            var data = Data;

            // entschlüssele die Daten
            if (this.IsEncrypted)
            {
                // An encrypted envelope read without a key throws rather than trying to
                // deserialize ciphertext.
                if (String.IsNullOrEmpty(cryptKey))
                    throw new Exception("Received encrypted envelop, but has no key to decrypt.");

                var crypter = new RijndaelCrypter(cryptKey);
                data = crypter.Decrypt(this.Data);
            }

            using (var ms = new MemoryStream(data))
            {
                // deserialisiere die Daten
                Stream contentStream = this.IsCompressed ? new GZipStream(ms, CompressionMode.Decompress, true) : (Stream)ms;
                return DeserializeContent(contentStream);
            }
        }
    }
}
