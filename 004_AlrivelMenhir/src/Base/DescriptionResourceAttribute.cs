/*
 * Marks a field or property with a resource name whose Value is looked up as a string through the
 * resource class passed as managerType.
 */
using System;
using System.Resources;

namespace Alrivel.Menhir.Base
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DescriptionResourceAttribute : ResourceManagerAttribute
    {
        public DescriptionResourceAttribute(string resourceName, Type managerType)
            : base(resourceName, managerType)
        {
        }

        protected override object GetValue(ResourceManager manager, string resourceName)
        {
            // GetString returns null when the name is missing.
            var value = manager.GetString(resourceName);
            return value;
        }
    }
}
