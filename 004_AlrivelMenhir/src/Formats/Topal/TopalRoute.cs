/*
 * Holds the path segments the API classes use in their routes and joins them into full addresses.
 * CreateRoute joins a base and a relative path, and CreateObjectIdRoute adds an id segment after
 * that.
 */
using System.Linq;

namespace Alrivel.Menhir.Formats.Topal
{
    public static class TopalRoute
    {
        public const string Token = "token";
        public const string Clients = "clients";
        public const string AccountAreas = "accountareas";
        public const string Accounts = "accounts";
        public const string BankAccounts = "bankaccounts";
        public const string Banks = "banks";
        public const string Languages = "languages";
        public const string Countries = "countries";
        public const string CostCenters = "costcenters";
        public const string Parties = "parties";
        public const string Interests = "interests";
        public const string Partners = "partners";
        public const string PayTerms = "payterms";
        public const string PayTypes = "paytypes";
        public const string Defaults = "defaults";
        public const string FiscalYears = "fiscalyears";
        public const string Currencies = "currencies";
        public const string Payables = "payables";
        public const string Receivables = "receivables";
        public const string Vats = "vats";
        public const string Budgets = "budgets";
        public const string NumRanges = "numranges";
        public const string Transactions = "transactions";

        public const string Invoices = "invoices";

        /// <summary>
        /// Each part loses all slashes on the joining side, so exactly one slash separates them:
        /// base/ and /token give base/token. A trailing slash on the result is dropped as well, so
        /// an empty relative part gives just base. A null argument throws NullReferenceException.
        /// </summary>
        public static string CreateRoute(string baseUri, string relativeUri)
        {
            return string.Join("/", baseUri.TrimEnd('/'), relativeUri.TrimStart('/')).TrimEnd('/');
        }

        /// <summary>
        /// The id is appended as given, with no trimming or escaping, after CreateRoute has removed
        /// any trailing slash.
        /// </summary>
        public static string CreateObjectIdRoute(string baseUri, string relativeUri, string id)
        {
            return CreateRoute(baseUri, relativeUri) + "/" + id;
        }
    }
}
