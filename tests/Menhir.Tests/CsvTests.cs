using System.Data;
using System.IO;
using System.Text;
using Alrivel.Menhir.IO;
using Xunit;

namespace Menhir.Tests
{
    public class CsvTests
    {
        [Fact]
        public void WrittenTableIsReadBack()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("City");
            table.Columns.Add("Note");
            table.Rows.Add("Anna", "Bern", "Say \"hi");
            table.Rows.Add("Beat", "Chur;Ost", "ok");

            var stream = new MemoryStream();
            var writer = new CsvWriter(new StreamWriter(stream, Encoding.UTF8));
            writer.WriteData(table);
            writer.Close();

            using (var reader = new CsvReader(new MemoryStream(stream.ToArray()), Encoding.UTF8))
            {
                var read = reader.ReadToStringTable(true);
                Assert.Equal(new[] { "Name", "City" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName });
                Assert.Equal(2, read.Rows.Count);
                Assert.Equal("Anna", read.Rows[0]["Name"]);
                Assert.Equal("Chur;Ost", read.Rows[1]["City"]);
                Assert.Equal(new object[] { "Bern", "Say \"hi" }, new[] { read.Rows[0]["City"], read.Rows[0]["Note"] });
            }
        }
    }
}
