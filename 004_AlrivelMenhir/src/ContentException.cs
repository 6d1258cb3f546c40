/*
 * Wraps any exception in one serializable exception whose details are stored as strings in Data.
 * The constructor copies the root exception's type names, source, stack trace and a built message
 * into fixed keys, then merges the root's own Data entries. The read-only properties read those
 * keys back under their own names.
 */
using System;
using Alrivel.Menhir.Base;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Alrivel.Menhir
{
    [Serializable]
    public class ContentException : ApplicationException
    {
        protected ContentException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Only the root exception's message is passed to the base; the root object itself is not
        /// kept as InnerException.
        /// </summary>
        public ContentException(Exception ex) : base(ex.Message)
        {
            Data.Add("RootExceptionName", ex.GetType().Name);
            Data.Add("RootExceptionType", ex.GetType().FullName);
            Data.Add("RootExceptionSource", ex.Source);
            Data.Add("RootExceptionStackTrace", ex.StackTrace);
            Data.Add("RootExceptionContent", ExceptionHelper.BuildMessage(ex));
            // Keys already present, including the five root keys, are skipped. A null value in
            // ex.Data is copied as null.
            if (ex.Data != null && ex.Data.Count > 0)
            {
                var dicEnum = ex.Data.GetEnumerator();
                while (dicEnum.MoveNext())
                {
                    if (!Data.Contains(dicEnum.Key))
                    {
                        Data.Add(dicEnum.Key, dicEnum.Value?.ToString());
                    }
                }
            }
        }

        public string RootExceptionName => GetData();

        public string RootExceptionType => GetData();

        public string RootExceptionSource => GetData();

        public string RootExceptionStackTrace => GetData();

        public string RootExceptionContent => GetData();

        /// <summary>
        /// CallerMemberName supplies the calling property's name, which must equal the Data key, so
        /// renaming a property breaks its lookup. Convert.ToString turns a stored null, such as a
        /// missing Source, into an empty string.
        /// </summary>
        private string GetData([CallerMemberName] string memberName = null)
        {
            if (memberName == null || !Data.Contains(memberName))
                return null;
            return Convert.ToString(Data[memberName]);
        }
    }
}
