using Alrivel.Menhir.Sql.Meta;

namespace Menhir.Tests
{
    /// <summary>
    /// Two tables of a shop: categories and their items, with a key, a foreign key and an index.
    /// </summary>
    public sealed class SqlTestModel
    {
        public readonly SqlSugarTable Category, Item;
        public readonly SqlSugarField CategoryId, CategoryName, ItemId, ItemCategory, ItemName, Price;

        public SqlTestModel(string prefix, string categoryAlias = null, string itemAlias = null)
        {
            Category = new SqlSugarTable(prefix + "Category", categoryAlias);
            CategoryId = Add(Category, "Id", new SqlSugarType<int>());
            CategoryName = Add(Category, "Name", new SqlSugarType<string>(40));
            Category.Constraints.Add(new SqlSugarConstraint(Category, "pk_" + prefix + "Category", SqlSugarConstraint.ConstraintType.PrimaryKey, CategoryId));

            Item = new SqlSugarTable(prefix + "Item", itemAlias);
            ItemId = Add(Item, "Id", new SqlSugarType<int>());
            ItemCategory = Add(Item, "CategoryId", new SqlSugarType<int>());
            ItemName = Add(Item, "Name", new SqlSugarType<string>(40));
            Price = Add(Item, "Price", new SqlSugarType<decimal>(10, 2));
            Item.Constraints.Add(new SqlSugarConstraint(Item, "pk_" + prefix + "Item", SqlSugarConstraint.ConstraintType.PrimaryKey, ItemId));
            Item.Constraints.Add(new SqlSugarConstraint(Item, "fk_" + prefix + "Item", SqlSugarConstraint.ConstraintType.ForeignKey, ItemCategory) { References = new[] { CategoryId } });
            Item.Indexes.Add(new SqlSugarIndex(Item, "ix_" + prefix + "ItemName", ItemName));
        }

        private static SqlSugarField Add(SqlSugarTable table, string name, SqlSugarType type)
        {
            var field = new SqlSugarField(table, name, type, false);
            table.Fields.Add(field);
            return field;
        }
    }
}
