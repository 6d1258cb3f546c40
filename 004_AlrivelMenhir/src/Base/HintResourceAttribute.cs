/*
 * Attaches to a field or property a resource name whose Value is read as a string through the
 * given resource class, the same way as the description attribute.
 */
using System;
using System.Resources;

namespace Alrivel.Menhir.Base
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HintResourceAttribute : ResourceManagerAttribute
    {
        public HintResourceAttribute(string resourceName, Type managerType)
            : base(resourceName, managerType)
        {
        }

        protected override object GetValue(ResourceManager manager, string resourceName)
        {
            var value = manager.GetString(resourceName);
            return value;
        }
    }
}
