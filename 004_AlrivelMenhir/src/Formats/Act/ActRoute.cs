/*
 * Builds Act request URIs by joining a base address and a relative route with a single slash and
 * dropping any trailing slash. It also holds the relative route names.
 */
namespace Alrivel.Menhir.Formats.Act
{
    public static class ActRoute
    {
        public static string CreateRoute(string baseUri, string relativeUri)
        {
            return $"{baseUri.TrimEnd('/')}/{relativeUri.TrimStart('/')}".TrimEnd('/');
        }

        /// <summary>
        /// A null id concatenates as empty, so the result ends in "/".
        /// </summary>
        public static string CreateSingleRoute(string baseUri, string relativeUri, string id)
        {
            return CreateRoute(baseUri, relativeUri) + "/" + id;
        }

        public const string Authorize = "authorize";
        public const string System = "api/system";
        public const string Contacts = "api/contacts";
        public const string Companies = "api/companies";
        public const string Attachments = "api/attachments";        
    }
}
