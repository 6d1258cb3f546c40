/*
 * Attributes for enum fields. Four of them resolve a resource name to a string through a resource
 * class, one resolves to a raw object together with a size, and two hold plain data: a color name
 * and a named index. The resource-backed ones share the lookup in ResourceManagerAttribute.Value
 * and differ only in whether they override GetValue.
 */
using System;
using System.Resources;

namespace Alrivel.Menhir.Base
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumAbbreviationResourceAttribute : ResourceManagerAttribute
    {
        public EnumAbbreviationResourceAttribute(string resourceName, Type managerType)
            : base(resourceName, managerType)
        {
        }

        protected override object GetValue(ResourceManager manager, string resourceName)
        {
            // GetString returns null for a missing name and throws InvalidOperationException when
            // the resource is not a string.
            var value = manager.GetString(resourceName);
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EnumCodeResourceAttribute : ResourceManagerAttribute
    {
        public EnumCodeResourceAttribute(string resourceName, Type managerType)
            : base(resourceName, managerType)
        {
        }

        protected override object GetValue(ResourceManager manager, string resourceName)
        {
            var value = manager.GetString(resourceName);
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumColorAttribute : Attribute
    {
        public EnumColorAttribute(string foreColorName)
        {
            ForeColorName = foreColorName;
        }

        public string ForeColorName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionResourceAttribute : ResourceManagerAttribute
    {
        public EnumDescriptionResourceAttribute(string resourceName, Type managerType)
            : base(resourceName, managerType)
        {
        }

        protected override object GetValue(ResourceManager manager, string resourceName)
        {
            var value = manager.GetString(resourceName);
            return value;
        }
    }

    /// <summary>
    /// Does not override GetValue, so Value returns the raw object from GetObject; several of these
    /// can sit on one field, differing by Size.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class EnumImageResourceAttribute : ResourceManagerAttribute
    {
        public EnumImageResourceAttribute(string resourceName, int size, Type managerType)
            : base(resourceName, managerType)
        {
            Size = size;
        }

        public int Size { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one enum field carry several name and index pairs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class EnumNamedIndexAttribute : Attribute
    {
        public EnumNamedIndexAttribute(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public string Name { get; set; }
        public int Index { get; set; }
    }
}
