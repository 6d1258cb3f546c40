/*
 * Exception carrying an ObjectServerErrorCode, exposed through Error and embedded in its message.
 */
using System;

namespace Alrivel.Menhir.Net
{
    public class ObjectServerException : ApplicationException
    {
        public ObjectServerException(ObjectServerErrorCode error)
            : base(String.Format("Server-Error: {0}", error))
        {
            Error = error;
        }

        public ObjectServerErrorCode Error { get; private set; }
    }
}
