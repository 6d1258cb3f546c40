/*
 * Looks up attributes on a named public field or property of an object's runtime type, either
 * reporting whether one is present or pulling a value out of one. Both lookups resolve the member
 * the same way: a field is tried before a property. Only attributes declared directly on that
 * member are read, because inherit is false. GetResourceAttribute is GetAttribute fixed to
 * resource attributes, reading each one's Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alrivel.Menhir.Base
{
    public static class AttributeHelper
    {
        /// <summary>
        /// Returns false for a null object, a null name, or a name that matches no public field or
        /// property. Enum values are public static fields, so passing an enum value and its name
        /// finds the attribute on that member.
        /// </summary>
        public static bool HasAttribute<T>(object value, string name) where T : Attribute
        {
            if (value == null || name == null) return false;

            var type = value.GetType();
            MemberInfo memberInfo = type.GetField(name);
            if (memberInfo == null) memberInfo = type.GetProperty(name);
            if (memberInfo == null) return false;

            object[] attributes = memberInfo.GetCustomAttributes(typeof(T), false);
            return (attributes != null && attributes.Length > 0);
        }

        internal static TValue GetResourceAttribute<TAttribute, TValue>(object value, string name, Func<IEnumerable<TAttribute>, TAttribute> attributeSelector, Func<TValue> fallbackConversion) where TAttribute : ResourceManagerAttribute
        {
            return GetAttribute(value, name, attributeSelector, attrib => attrib.Value, fallbackConversion);
        }

        /// <summary>
        /// Every failure path ends at the fallback, or at default(TValue) when there is none. This
        /// covers a missing member, no attribute, a selector that returns null, and a value of the
        /// wrong type.
        /// </summary>
        public static TValue GetAttribute<TAttribute, TValue>(object value, string name, Func<IEnumerable<TAttribute>, TAttribute> attributeSelector, Func<TAttribute, object> valueSelector, Func<TValue> fallbackConversion = null) where TAttribute : Attribute
        {
            if (value == null || name == null) return default(TValue);

            var type = value.GetType();
            MemberInfo memberInfo = type.GetField(name);
            if (memberInfo == null) memberInfo = type.GetProperty(name);
            if (memberInfo != null)
            {
                object[] attributes = memberInfo.GetCustomAttributes(typeof(TAttribute), false);
                if (attributes.Length > 0)
                {
                    // With no selector, the first attribute returned wins. A selector may pick one
                    // by its own rule and may return null.
                    var attribute = (attributeSelector == null) ? (TAttribute)attributes[0] : attributeSelector((attributes.Cast<TAttribute>()));
                    if (attribute != null)
                    {
                        if (valueSelector != null)
                        {
                            object result = valueSelector(attribute);
                            // A null result or one of another type is not returned. For example,
                            // an int from valueSelector with TValue string drops through to the
                            // fallback.
                            if (result is TValue)
                            {
                                return (TValue)result;
                            }
                        }
                    }
                }
            }
            return fallbackConversion != null ? fallbackConversion() : default(TValue);
        }
    }
}
