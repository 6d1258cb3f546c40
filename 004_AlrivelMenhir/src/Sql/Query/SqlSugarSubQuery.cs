/*
 * Pairs a name with a SqlSelectSugar query so that a nested select can serve as a selectable
 * source.
 */
namespace Alrivel.Menhir.Sql.Query
{
	public class SqlSugarSubQuery : ISqlSugarSelectable
	{
		public SqlSelectSugar Query { get; protected set; }

		public string Name { get; protected set; }

		public SqlSugarSubQuery(string name, SqlSelectSugar query)
		{
			this.Name = name;
			this.Query = query;
		}
	}
}
