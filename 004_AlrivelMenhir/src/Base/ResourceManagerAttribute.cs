/*
 * Base class for attributes that name a resource and the class that exposes it. Reading Value
 * finds that class's public ResourceManager property by reflection and lets the subclass choose
 * how to fetch the entry.
 */
using System;
using System.Resources;

namespace Alrivel.Menhir.Base
{
    public abstract class ResourceManagerAttribute : Attribute
    {
        protected ResourceManagerAttribute(string resourceName, Type managerType)
        {
            _resourceName = resourceName;
            _managerType = managerType;
        }

        public object Value
        {
            // The reflection lookup runs again on every read; nothing is cached.
            get
            {
                var propertyResourceManager = _managerType.GetProperty("ResourceManager");
                if (propertyResourceManager == null)
                {
                    throw new Exception($"Found no public Property 'ResourceManager' on type '{_managerType.Name}' for getting resource '{_resourceName}'.");
                }

                // The Type is passed as the target, which a static property ignores, so the
                // ResourceManager property is expected to be static.
                var resourceManager = propertyResourceManager.GetValue(_managerType, null) as ResourceManager;
                if (resourceManager == null)
                {
                    throw new Exception($"Property 'ResourceManager' on type '{_managerType.Name}' must be typeof ResourceManager.");
                }

                return GetValue(resourceManager, _resourceName);
            }
        }

        protected virtual object GetValue(ResourceManager manager, string resourceName)
        {
            return manager.GetObject(_resourceName);
        }

        private Type _managerType;

        private string _resourceName;
    }
}
