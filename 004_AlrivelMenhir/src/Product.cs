using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Alrivel.Menhir.IO;

namespace Alrivel.Menhir
{
    /// <summary>
    /// Describes a product and its available features.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Empty constructor only for serializer use 
        /// </summary>
        protected Product() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Product"/> class.
        /// </summary>
        /// <param name="displayName">User friendly name of the product.</param>
        /// <param name="productName">Name for internal usage.</param>
        /// <param name="features">Product features/options. May also be empty.</param>
        public Product(string displayName, string productName, params string[] features)
        {
            // New products start active. A product read from XML goes through the empty
            // constructor, so it keeps Active false unless the file sets it.
            Active = true;
            DisplayName = displayName;
            ProductName = productName;
            // Features gets its own list filled from the array, so later changes to the array do
            // not reach the product. Passing null for features throws at the loop.
            Features = new List<string>();
            foreach (var feature in features)
                Features.Add(feature);
        }

        /// <summary>
        /// Only for context use.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The product is disbaled if <code>false</code>. The product may not be accessible by other tools.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Name for internal usage.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// User friendly name of the product.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Product features/options.
        /// </summary>
        public List<string> Features { get; set; }

        /// <summary>
        /// Product key: P
        /// </summary>
        public string CipherPrimeP { get; set; }
        /// <summary>
        /// Product key: Q
        /// </summary>
        public string CipherPrimeQ { get; set; }
        /// <summary>
        /// Product key: N
        /// </summary>
        public string CipherExponent { get; set; }

        /// <summary>
        /// Creates all products in given folder.
        /// </summary>
        /// <param name="productDir">e.g. .\ConfigurationFiles\Products</param>
        /// <returns></returns>
        public static List<Product> CreateAllProducts(string productDir)
        {
            return CreateAllProducts(productDir, false);
        }

        /// <summary>
        /// Creates all products in given folder, optionally only the active ones.
        /// </summary>
        /// <param name="productDir">e.g. .\ConfigurationFiles\Products</param>
        /// <param name="onlyActive">Return only active products.</param>
        /// <returns></returns>
        public static List<Product> CreateAllProducts(string productDir, bool onlyActive)
        {
            // A path that does not exist as given is retried relative to the current directory. If
            // that also fails, the result is an empty list.
            if (!Directory.Exists(productDir))
                productDir = IOManager.PathCombine(Environment.CurrentDirectory, productDir);
            var result = new List<Product>();
            if (Directory.Exists(productDir))
            {
                var formatter = new XmlSerializer(typeof(Product));
                // Only files ending in .product are read, in whatever order GetFiles returns them.
                foreach (var productFile in Directory.GetFiles(productDir, "*.product"))
                {
                    Product product;
                    using (var stream = File.OpenRead(productFile))
                        product = (Product)formatter.Deserialize(stream);
                    // Same as !onlyActive || product.Active.
                    if (!onlyActive || onlyActive && product.Active)
                        result.Add(product);
                }
            }
            return result;
        } 

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Null when DisplayName was never set.
            return DisplayName;
        }
    }
}
