namespace Alrivel.Menhir
{
    /// <summary>
    /// Stores the assembly information for the Alrivel Library.
    /// </summary>
    public class GlobalLibraryAssemblyInfo
    {
        /// <summary>
        /// Is overwritten by the version number at compile time.
        /// </summary>
        public const string Version = "2.0.*";

        /// <summary>
        /// Copyright information.
        /// </summary>
        public const string Copyright = "Copyright © 2012 by alrivel";

        /// <summary>
        /// Company name.
        /// </summary>
        public const string Company = "alrivel GmbH";

        /// <summary>
        /// Product name.
        /// </summary>
        public const string Product = "alrivel Library";

        /// <summary>
        /// Optional: Detailed information about the Product
        /// </summary>
        public const string Description = "";

        /// <summary>
        /// Optional: Which configuration was this build?
        /// </summary>
        public const string Configuration = "";

        /// <summary>
        /// Optional Trademark
        /// </summary>
        public const string Trademark = "";

        /// <summary>
        /// Optional Language support
        /// </summary>
        public const string Culture = "";

        /// <summary>
        /// The product Id for the library assemblies (and sigend assemblies with the library as entry point)
        /// that are differnet for different development teams
        /// </summary>
        public const string AlrivelAssemblyProductId = "C18CDD7B-CFB7-4460-AF50-7ED321552047";

        /// <summary>
        /// The display name of the assembly.
        /// </summary>
        public const string AlrivelAssemblyProductName = "AlrivelLibrary";
    }
}
