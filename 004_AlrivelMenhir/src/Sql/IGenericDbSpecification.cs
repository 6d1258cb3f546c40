using System.Data.Common;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// A connection, its optional transaction and the dialect to write for it.
    /// </summary>
    public interface IGenericDbSpecification
    {
        DbConnection Connection { get; }

        DbTransaction Transation { get; }

        ISqlSugarFormatter SugarFormatter { get; }
    }
}
