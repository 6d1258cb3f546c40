/*
 * Checks for, and reads, the DescriptionResourceAttribute on a named member of an object; when no
 * value is found, the member name itself is returned.
 */
namespace Alrivel.Menhir.Base
{
    public static class DescriptionResourceHelper
    {
        public static bool HasDescription(object value, string name)
        {
            return AttributeHelper.HasAttribute<DescriptionResourceAttribute>(value, name);
        }

        public static string GetDescription(object value, string name)
        {
            return AttributeHelper.GetResourceAttribute<DescriptionResourceAttribute, string>(value, name, null, () => name);
        }
    }
}
