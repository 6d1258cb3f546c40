/*
 * Carries one search outcome: a status kind, an error text and an address list, which Merge
 * extends with another result's entries and Sort orders in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Menhir.Net
{
    public class AddressDirectorySearchResult
    {

        public enum SearchResultKind
        {
            Success,
            ServiceNotAvailable,
            LimitExceeded,
            Error
        }

        public AddressDirectorySearchResult()
        {
            this.Data = new List<DirectoryAddress>();
        }

        /// <summary>
        /// Until set, Kind is Success, the enum's zero value.
        /// </summary>
        public SearchResultKind Kind { get; set; }

        public bool AppendResult { get; set; }

        public List<DirectoryAddress> Data { get; set; }

        public string ErrorMessage { get; set; }

        public bool HasData { get { return this.Data != null && this.Data.Count != 0; } }

        public void Merge(AddressDirectorySearchResult otherResult)
        {
            // A null or empty other result leaves Data unchanged.
            if (otherResult != null && otherResult.HasData)
            {
                this.Data.AddRange(otherResult.Data);
            }
        }

        public void Sort()
        {
            if (this.HasData)
            {
                // Orders by Name, then by Zip when the names match and the first Zip is non-null;
                // two "Meier" entries with Zip "8000" and "3000" end with "3000" first.
                this.Data.Sort((a1, a2) => {
                    int ret = a1.Name.CompareTo(a2.Name);
                    if (ret == 0 && a1.Zip != null)
                    {
                        ret = a1.Zip.CompareTo(a2.Zip);
                    }
                    return ret;
                });
            }
        }

    }
}
