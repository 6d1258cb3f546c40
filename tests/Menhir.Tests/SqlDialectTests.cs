using System;
using System.Data.SqlClient;
using Alrivel.Menhir.Sql;
using Alrivel.Menhir.Sql.Formatter;
using Alrivel.Menhir.Sql.Meta;
using Alrivel.Menhir.Sql.Query;
using Npgsql;
using Xunit;

namespace Menhir.Tests
{
    public class SqlDialectTests
    {
        private static string Render(ISqlSugarFormatter formatter)
        {
            var m = new SqlTestModel(string.Empty, "c", "i");
            var band = new SqlSugarCase().When(m.Price > 10).Then(new SqlSugarValue("high")).Else(new SqlSugarValue("low")).As("Band");
            return new SqlSelectSugar()
                .Select(m.CategoryName.As("Category"), band)
                .From(m.Item)
                .InnerJoin(m.Category, m.ItemCategory == m.CategoryId)
                .Where(m.ItemName % "50%_OFF", m.CategoryId.NotIn(1, 2))
                .OrderBy(m.ItemName)
                .SetLimit(10)
                .ToSql(formatter)
                .Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void OneQueryIsWrittenInEachDialect()
        {
            Assert.Equal("Select Top 10 [c].[Name] As 'Category',Case When [i].[Price] > 10 Then N'high' Else N'low' End As 'Band'\n"
                + "From [Item] [i]\nInner Join [Category] [c] On ([i].[CategoryId] = [c].[Id])\n"
                + "Where ([i].[Name] Like N'%50\\%\\_OFF%' escape '\\' And [c].[Id] Not In (1,2))\nOrder By [i].[Name] asc",
                Render(new SqlServerSugarFormatter()));

            Assert.Equal("Select `c`.`Name` As `Category`,Case When `i`.`Price` > 10 Then 'high' Else 'low' End As `Band`\n"
                + "From `Item` `i`\nInner Join `Category` `c` On (`i`.`CategoryId` = `c`.`Id`)\n"
                + "Where (`i`.`Name` Like '%50\\%\\_OFF%' escape '\\\\' And `c`.`Id` Not In (1,2))\nOrder By `i`.`Name` asc\nLimit 10;",
                Render(new MySqlSugarFormatter()));

            Assert.Equal("Select \"c\".\"Name\" As \"Category\",Case When \"i\".\"Price\" > 10 Then 'high' Else 'low' End As \"Band\"\n"
                + "From \"Item\" \"i\"\nInner Join \"Category\" \"c\" On (\"i\".\"CategoryId\" = \"c\".\"Id\")\n"
                + "Where (\"i\".\"Name\" iLike '%50\\%\\_OFF%' escape '\\' And \"c\".\"Id\" Not In (1,2))\nOrder By \"i\".\"Name\" asc\nLimit 10;",
                Render(new PostgreSugarFormatter()));

            Assert.Equal("Select Top 10 \"c\".\"Name\" As \"Category\",Case When \"i\".\"Price\" > 10 Then 'high' Else 'low' End As \"Band\"\n"
                + "From \"Item\" \"i\"\nInner Join \"Category\" \"c\" On (\"i\".\"CategoryId\" = \"c\".\"Id\")\n"
                + "Where (lower(\"i\".\"Name\") Like '%50\\%\\_off%' escape '\\' And \"c\".\"Id\" Not In (1,2))\nOrder By \"i\".\"Name\" asc;",
                Render(new PervasiveSugarFormatter()));
        }

        [Fact]
        public void ClauseAddedToACloneLeavesTheSourceQuery()
        {
            var m = new SqlTestModel(string.Empty);
            var source = new SqlSelectSugar().Select(m.ItemName).From(m.Item).Where(m.ItemId > 1);
            string sql = source.ToSql(new PostgreSugarFormatter());
            var clone = (SqlSelectSugar)source.Clone();
            clone.Where(m.ItemId < 5).OrderBy(m.ItemName).SetLimit(3);

            Assert.Equal(sql, source.ToSql(new PostgreSugarFormatter()));
            Assert.Contains("Limit 3", clone.ToSql(new PostgreSugarFormatter()));
        }

        [Fact]
        public void UnionIsWrittenAsOneStatement()
        {
            var m = new SqlTestModel(string.Empty);
            var union = new SqlSelectSugar().Select(m.ItemName).From(m.Item)
                .UnionAll(new SqlSelectSugar().Select(m.CategoryName).From(m.Category));
            Assert.Equal("Select \"Item\".\"Name\"\nFrom \"Item\"\nUnion All Select \"Category\".\"Name\"\nFrom \"Category\";",
                union.ToSql(new PostgreSugarFormatter()).Replace(Environment.NewLine, "\n"));
        }

        [Fact]
        public void SeveralConditionBlocksAreJoinedByAnd()
        {
            var m = new SqlTestModel(string.Empty);
            var formatter = new PostgreSugarFormatter();
            var either = m.ItemCategory == 1 | m.ItemCategory == 2;
            Assert.Equal("Delete From \"Item\"\nWhere (\"Item\".\"Price\" > 10) And (\"Item\".\"CategoryId\" = 1 Or \"Item\".\"CategoryId\" = 2);",
                new SqlDeleteSugar(m.Item).Where(m.Price > 10).Where(either).ToSql(formatter).Replace(Environment.NewLine, "\n"));
            Assert.Equal("Update \"Item\" Set \"Price\" = 0\nWhere (\"Item\".\"Price\" > 10) And (\"Item\".\"CategoryId\" = 1 Or \"Item\".\"CategoryId\" = 2);",
                new SqlUpdateSugar(m.Item).Set(m.Price, 0).Where(m.Price > 10).Where(either).ToSql(formatter).Replace(Environment.NewLine, "\n"));
            Assert.Equal("Select \"Item\".\"CategoryId\"\nFrom \"Item\"\nGroup By \"Item\".\"CategoryId\"\n"
                + "Having (\"Item\".\"CategoryId\" > 0)\n And (\"Item\".\"CategoryId\" = 1 Or \"Item\".\"CategoryId\" = 2);",
                new SqlSelectSugar().Select(m.ItemCategory).From(m.Item).GroupBy(m.ItemCategory).Having(m.ItemCategory > 0).Having(either)
                    .ToSql(formatter).Replace(Environment.NewLine, "\n"));
        }

        [Fact]
        public void FactoryPicksTheDialectByProviderNameAndFactory()
        {
            Assert.IsType<SqlServerSugarFormatter>(SqlSugarFormatterFactory.GetFormatter("System.Data.SqlClient"));
            Assert.IsType<MySqlSugarFormatter>(SqlSugarFormatterFactory.GetFormatter("MySql.Data.MySqlClient"));
            Assert.IsType<PostgreSugarFormatter>(SqlSugarFormatterFactory.GetFormatter("Npgsql"));
            Assert.IsType<DefaultSqlSugarFormatter>(SqlSugarFormatterFactory.GetFormatter("Unknown.Provider"));
            Assert.IsType<PostgreSugarFormatter>(SqlSugarFormatterFactory.GetFormatter(NpgsqlFactory.Instance));
            Assert.IsType<SqlServerSugarFormatter>(SqlSugarFormatterFactory.GetFormatter(SqlClientFactory.Instance));
            Assert.IsType<PervasiveSugarFormatter>(SqlSugarFormatterFactory.GetFormatterByName("Pervasive"));
        }

        [Fact]
        public void NegationLeavesTheSharedTrueConditionAsItIs()
        {
            var formatter = new DefaultSqlSugarFormatter();
            Assert.Equal("(1 <> 1)", formatter.FormatConditionBlock(!SqlSugarCondition.True));
            Assert.Equal("(1 = 1)", formatter.FormatConditionBlock(SqlSugarCondition.True));
        }
    }
}
