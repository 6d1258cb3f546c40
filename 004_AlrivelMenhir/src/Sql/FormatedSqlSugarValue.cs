using System.Collections.Generic;
using Alrivel.Menhir.Collection;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;
using Alrivel.Menhir.Sql.Structure;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Holds the result of a SqlFormatter execution. Contains the prefixes and postfixes of the decorated output.
    /// Example: 
    ///     1. FormatedSqlSugarValue returned by 'BuildKeyColumnDefinition' => Value = '[Id]' and Prefixes = [[INT]]
    ///     2. Call 'Jacket("{0} PRIMARY KEY")' to reconstruct to '[INT] [Id] PRIMARY KEY'
    /// </summary>
    public class FormatedSqlSugarValue
    {
        private List<string> _prefixes;
        private List<string> _postfixes;
        
        public string Value { get; set; }
        public List<string> Prefixes => _prefixes ?? (_prefixes = new List<string>());
        public List<string> Postfixes => _postfixes ?? (_postfixes = new List<string>());
        /// <summary>
        /// Prefixes are joined with spaces and followed by a trailing space. With none, the result
        /// is empty.
        /// </summary>
        public string PrefixeSequence => _prefixes != null && _prefixes.Count > 0 ? string.Join(" ", _prefixes) + " " : string.Empty;
        public string PostfixeSequence => _postfixes != null && _postfixes.Count > 0 ? " " + string.Join(" ", _postfixes) : string.Empty;

        /// <summary>
        /// Converting to string goes through ToString, so the prefixes and postfixes are included.
        /// A null instance throws NullReferenceException.
        /// </summary>
        public static implicit operator string(FormatedSqlSugarValue value) => value.ToString();
        public static implicit operator FormatedSqlSugarValue(string value) => new FormatedSqlSugarValue()
        {
            Value = value
        };

        /// <summary>
        /// The format receives Value as {0}. With Value "[Id]", prefix "[INT]" and "{0} PRIMARY
        /// KEY", the result is "[INT] [Id] PRIMARY KEY".
        /// </summary>
        public string Jacket(string jacketFormat)
        {
            return PrefixeSequence + string.Format(jacketFormat, Value) + PostfixeSequence;
        }

        public override string ToString()
        {
            return PrefixeSequence + Value + PostfixeSequence;
        }
    }
}
