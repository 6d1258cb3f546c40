/*
 * Defines the request and response objects exchanged between client and object server. A call
 * request names a channel and a method, and it carries its arguments as an ordered list of
 * type-name/value pairs. The receiving side rebuilds the argument types with GetParameterTypes and
 * the values with GetParameterValues, and the two arrays line up by index. Each request gets a
 * freshly generated hyphenless id when it is constructed, and CreateResponse copies that id into
 * the response so a reply can be matched to its request. A key request carries a public key
 * instead of a call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Reflection;
using System.Xml.Serialization;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Utils;

namespace Alrivel.Menhir.Net
{
    [Serializable]
    [DebuggerDisplay("Request Id: {Id} | SessionId: {SessionId}")]
    public abstract class ObjectServerRequest
    {
        #region Ctor

        protected ObjectServerRequest()
        {
        }
        
        #endregion

        #region Properties

        public string SessionId { get; set; }

        /// <summary>
        /// Evaluated for each new instance, so every request object starts with its own generated
        /// id unless the setter overwrites it.
        /// </summary>
        public string Id { get; set; } = GuidHelper.ToHyphenLess(Guid.NewGuid());

        #endregion

        #region Response

        public ObjectServerResponse CreateResponse()
        {
            // Only RequestId is filled; Return and Exception stay null until the handler sets
            // them.
            return new ObjectServerResponse() { RequestId = this.Id };
        }

        #endregion 
    }

    [Serializable]
    [DebuggerDisplay("KeyRequest with {PublicKey}")]
    public class ObjectServerKeyRequest:ObjectServerRequest
    {
        #region Ctor

        public ObjectServerKeyRequest()
        {
        }
        
        #endregion

        #region Properties

        public string PublicKey { get; set; }

        #endregion 
    }

    [DebuggerDisplay("Parameter with value '{Value}'")]
    public class ParameterDefinition
    {
        #region Ctor

        public ParameterDefinition(object value, Type type)
        {
            Assertor.CheckArgumentNull("type", type);

            // A null value passes with any type, and IsInstanceOfType also accepts subclasses. For
            // example, a string with typeof(object) is accepted, while the int 5 with
            // typeof(string) throws.
            if (value != null
                && !type.IsInstanceOfType(value))
                throw new ArgumentException(string.Format("Type mismatch: Type of value ({0}) differs from parameter type '{1}'.",
                    value.GetType(), type));
            Value = value;
            Type = type; 
        }

        #endregion

        #region Properties

        public object Value { get; private set; }

        public Type Type { get; private set; }

        #endregion
    }

    [Serializable]
    [DebuggerDisplay("Request Method {Method} on {Channel}")]
    public class ObjectServerCallRequest : ObjectServerRequest
    {
        #region Ctor

        public ObjectServerCallRequest()
        {
        }

        #endregion

        #region Properties

        public string Channel { get; set; }

        public string Method { get; set; }
        
        /// <summary>
        /// This is a list rather than a dictionary because the key is the parameter's type name,
        /// which repeats when two arguments share a type. List order is the argument order.
        /// </summary>
        public List<KeyValuePair<string, object>> Parameter { get; set; }

        #endregion

        #region Members

        public void AddParameter(ParameterDefinition param)
        {
            Assertor.CheckArgumentNull("param", param);
            this.AddParameter(param.Value, param.Type);
        }

        public void AddParameter(object value, Type type)
        {
            Assertor.CheckArgumentNull("type", type);
            this.AddParameter(value, TypeNameBuilder.Build(type));
        }

        /// <summary>
        /// Both other overloads end here. The list is created on the first added parameter, so a
        /// request without parameters keeps Parameter null.
        /// </summary>
        public void AddParameter(object value, string typeName)
        {
            Assertor.CheckArgumentEmpty("typeName", typeName);
            if (Parameter == null)
            {
                Parameter = new List<KeyValuePair<string, object>>();
            }
            Parameter.Add(new KeyValuePair<string, object>(typeName, value));
        }

        public Type[] GetParameterTypes()
        {
            if (Parameter == null)
            {
                return Type.EmptyTypes;
            }
            var types = new Type[Parameter.Count];
            for (var i = 0; i < Parameter.Count; i++)
            {
                var p = Parameter[i];
                if (p.Key == null)
                {
                    throw new Exception("Key of type is null");
                }
                // Type.GetType returns null for a name it cannot resolve, and that becomes the
                // exception below. A name that is not assembly-qualified is only looked up in the
                // calling assembly and the core library.
                var t = Type.GetType(p.Key);
                if (t == null)
                {
                    throw new Exception("Received unknown type '" + p.Key + "'");
                }
                types[i] = t;
            }
            return types;
        }

        public object[] GetParameterValues()
        {
            if (Parameter == null)
            {
                return new object[0];
            }
            // Same order as GetParameterTypes, so index i of both arrays describes the same
            // argument.
            return Parameter.Select(x => x.Value).ToArray();
        }

        #endregion

        #region Factory

        public static ObjectServerCallRequest Create(string channelName, string methodName, params ParameterDefinition[] parameters)
        {
            Assertor.CheckArgumentEmpty("channelName", channelName);
            Assertor.CheckArgumentEmpty("methodName", methodName);
            var req = new ObjectServerCallRequest();
            req.Channel = channelName;
            req.Method = methodName;
            // A null or empty parameter array leaves Parameter null, which both getters report as
            // empty arrays.
            if (parameters != null && parameters.Length != 0)
            {
                foreach (var param in parameters)
                {
                    req.AddParameter(param);
                }
            }
            return req;
        }

        #endregion
    }

    [Serializable]
    [DebuggerDisplay("Response Return: {Return} | Exception: {Exception}")]
    public class ObjectServerResponse
    {
        #region Ctor

        public ObjectServerResponse()
        {
        }

        #endregion

        #region Properties

        public string RequestId { get; set; }

        /// <summary>
        /// Holds the method result. The client also treats a value of type ObjectServerErrorCode
        /// here as a server error rather than as a result.
        /// </summary>
        public object Return { get; set; }

        /// <summary>
        /// An exception carried back from the server, which the client rethrows after checking
        /// Return for an error code.
        /// </summary>
        public Exception Exception { get; set; }

        #endregion  
    }
}
