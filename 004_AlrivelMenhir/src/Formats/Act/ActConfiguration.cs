/*
 * Holds the Act connection settings. BaseAddress prefixes every route, and Username, Password and
 * Database go into the authorize request.
 */
using System.Diagnostics;


namespace Alrivel.Menhir.Formats.Act
{
    [DebuggerDisplay("Act-Config: {BaseAddress} - {Database}")]
    public class ActConfiguration
    {
        public string BaseAddress { get; set; }
        public string Database { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
