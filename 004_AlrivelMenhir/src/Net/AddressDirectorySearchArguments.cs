/*
 * Holds the inputs of one address directory search: two scope flags, the who/what and where terms,
 * a result position, and named extra values read back by type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Menhir.Net
{
    public class AddressDirectorySearchArguments
    {

        public const int FirstPosition = 1;

        public AddressDirectorySearchArguments()
        {
            // Starts at 1, matching FirstPosition.
            this.Position = 1;
            this.Parameters = new Dictionary<string, object>();
        }

        public bool SearchInPrivate { get; set; }

        public bool SearchInCompanies { get; set; }

        public string WhoOrWhat { get; set; }

        public string Where { get; set; }

        public int Position { get; set; }

        public Dictionary<string, object> Parameters { get; private set; }

        public bool HasWhere { get { return !string.IsNullOrEmpty(this.Where); } }

        public bool HasWhoOrWhat { get { return !string.IsNullOrEmpty(this.WhoOrWhat); } }

        /// <summary>
        /// True only when the key exists and its value is a non-null T, so a stored int requested
        /// as string gives false; a null key makes ContainsKey throw.
        /// </summary>
        public bool HasParameter<T>(string key)
        {
            return this.Parameters.ContainsKey(key) && this.Parameters[key] != null && this.Parameters[key] is T;
        }

        public T GetParameter<T>(string key)
        {
            if (this.HasParameter<T>(key))
            {
                return (T)this.Parameters[key];
            }

            return default(T);
        }

    }
}
