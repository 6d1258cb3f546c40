using System.Collections.Generic;
using System.Linq;
using Alrivel.Menhir.Sql;
using Alrivel.Menhir.Sql.Formatter;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;
using Alrivel.Menhir.Sql.Structure;
using Xunit;

namespace Menhir.Tests
{
    public class SqlPostgresTests : IClassFixture<SqlPostgresServer>
    {
        private readonly SqlPostgresServer _server;
        private readonly ISqlSugarFormatter _formatter = new PostgreSugarFormatter();

        public SqlPostgresTests(SqlPostgresServer server)
        {
            _server = server;
        }

        private static readonly object[][] Categories = { new object[] { 1, "Tools" }, new object[] { 2, "Toys" }, new object[] { 3, "Games" }, new object[] { 4, "Misc" } };

        private static readonly object[][] Items =
        {
            new object[] { 1, 1, "Hammer", 12.50m }, new object[] { 2, 1, "Saw 50% off", 20.00m }, new object[] { 3, 1, "Hammer drill", 99.90m },
            new object[] { 4, 1, "Hammer small", 8.00m }, new object[] { 5, 2, "Ball", 5.00m }, new object[] { 6, 2, "Kite", 15.00m },
            new object[] { 7, 3, "Chess", 30.00m }, new object[] { 8, 4, "Tape", 11.00m },
        };

        private static IEnumerable<SqlSugarBase> CreateAndFill(SqlTestModel m)
        {
            yield return new SqlCreateSugar(m.Category);
            yield return new SqlCreateSugar(m.Item);
            foreach (var c in Categories)
                yield return new SqlInsertSugar(m.Category)
                    .Insert(m.CategoryId, new SqlSugarParameter(m.CategoryId, c[0]))
                    .Insert(m.CategoryName, new SqlSugarParameter(m.CategoryName, c[1]));
            foreach (var i in Items)
                yield return new SqlInsertSugar(m.Item)
                    .Insert(m.ItemId, new SqlSugarParameter(m.ItemId, i[0]))
                    .Insert(m.ItemCategory, new SqlSugarParameter(m.ItemCategory, i[1]))
                    .Insert(m.ItemName, new SqlSugarParameter(m.ItemName, i[2]))
                    .Insert(m.Price, new SqlSugarParameter(m.Price, i[3]));
        }

        private static SqlSugarParameter P(string name, object value, SqlSugarField field)
        {
            return new SqlSugarParameter(name, value, field.Type);
        }

        [Fact]
        public void SelectWithJoinWhereGroupOrderAndLimitReadsTheInsertedRows()
        {
            var m = new SqlTestModel("sel_", "c", "i");
            using (var connection = _server.Open())
            {
                var executor = new GenericQueryExecutor(connection, null, _formatter);
                var statements = CreateAndFill(m).ToList();
                Assert.All(statements, s => Assert.DoesNotContain("Hammer", s.ToSql(_formatter)));
                foreach (var statement in statements)
                    executor.ExecuteNonQuery(statement);

                var select = new SqlSelectSugar()
                    .Select(m.CategoryName.As("Category"), SqlSugarField.AllFields().Count(), m.Price.Sum())
                    .From(m.Item)
                    .InnerJoin(m.Category, m.ItemCategory == m.CategoryId)
                    .Where(m.Price.Between(P("lo", 6m, m.Price), P("hi", 50m, m.Price)),
                           m.CategoryId.In(new[] { P("c1", 1, m.CategoryId), P("c2", 2, m.CategoryId), P("c3", 3, m.CategoryId) }),
                           !(m.ItemName * P("saw", "%SAW%", m.ItemName)))
                    .Where(m.CategoryName == P("tools", "Tools", m.CategoryName) | m.Price >= P("ten", 10m, m.Price))
                    .GroupBy(m.CategoryName)
                    .OrderBy(m.CategoryName)
                    .SetLimit(2);

                string sql = select.ToSql(_formatter);
                Assert.DoesNotContain("Tools", sql);
                Assert.DoesNotContain("SAW", sql);

                var rows = executor.ExecuteReader(select)
                    .Select(r => r.Get<string>("Category") + " " + r.Get<long>("count") + " " + r.Get<decimal>("sum")).ToList();
                Assert.Equal(new[] { "Games 1 30.00", "Tools 2 20.50" }, rows);

                Assert.Equal(8, executor.ExecuteScalar(new SqlSelectSugar().SelectCount().From(m.Item)).Get<int>());
            }
        }

        [Fact]
        public void ByteArrayColumnKeepsItsBytes()
        {
            var table = new SqlSugarTable("bin_File");
            var data = new SqlSugarField(table, "Data", new SqlSugarType<byte[]>(), false);
            table.Fields.Add(data);
            using (var connection = _server.Open())
            {
                var executor = new GenericQueryExecutor(connection, null, _formatter);
                executor.ExecuteNonQuery(new SqlCreateSugar(table));
                executor.ExecuteNonQuery(new SqlInsertSugar(table).Insert(data, new SqlSugarParameter(data, new byte[] { 0, 1, 255 })));

                Assert.Equal(new byte[] { 0, 1, 255 }, executor.ExecuteScalar<byte[]>(new SqlSelectSugar().Select(data).From(table)));
            }
        }

        [Fact]
        public void UpdateAndDeleteChangeTheRowsTheirConditionsName()
        {
            var m = new SqlTestModel("upd_");
            using (var connection = _server.Open())
            {
                var executor = new GenericQueryExecutor(connection, null, _formatter);
                foreach (var statement in CreateAndFill(m))
                    executor.ExecuteNonQuery(statement);

                var update = new SqlUpdateSugar(m.Item)
                    .Set(m.Price, P("price", 1.25m, m.Price))
                    .Where(m.ItemName * P("name", "%hammer%", m.ItemName), m.ItemCategory == P("cat", 1, m.ItemCategory));
                Assert.Equal(3, executor.ExecuteNonQuery(update));

                var delete = new SqlDeleteSugar(m.Item).Where(m.Price < P("max", 10m, m.Price));
                Assert.Equal(4, executor.ExecuteNonQuery(delete));

                var left = executor.ExecuteReader(new SqlSelectSugar().Select(m.ItemName).From(m.Item).OrderBy(m.ItemId))
                    .Select(r => r.Get<string>("Name"));
                Assert.Equal(new[] { "Saw 50% off", "Kite", "Chess", "Tape" }, left);
            }
        }

        [Fact]
        public void BatchExecutorRunsCreatesAndInserts()
        {
            var m = new SqlTestModel("bat_");
            using (var connection = _server.Open())
            {
                new BatchExecutor(new GenericDbCommandCreator(connection), _formatter, false).Execute(CreateAndFill(m).ToList());

                var executor = new GenericQueryExecutor(connection, null, _formatter);
                Assert.Equal(8, executor.ExecuteScalar<int>(new SqlSelectSugar().SelectCount().From(m.Item)));
                Assert.Equal("Games", executor.ExecuteScalar<string>(new SqlSelectSugar().Select(m.CategoryName).From(m.Category)
                    .Where(m.CategoryId == P("id", 3, m.CategoryId))));
            }
        }
    }
}
