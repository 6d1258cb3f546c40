using System.Data.Common;

namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Creates the commands that the executors fill and run.
    /// </summary>
    public interface IDbCommandFactory
    {
        DbCommand CreateCommand();
    }
}
