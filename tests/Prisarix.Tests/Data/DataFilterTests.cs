using System;
using System.Data;
using Prisarix.Data;
using Xunit;

namespace Prisarix.Tests.Data
{
    /// <summary>
    /// The filters that DataSource.Select hands to its tables' Select: a condition with no value tests the field for null.
    /// </summary>
    public class DataFilterTests
    {
        [Fact]
        public void An_unset_value_in_an_and_filter_selects_the_rows_without_that_field()
        {
            var table = new DataTable();
            table.Columns.Add("Manufacturer", typeof(string));
            table.Columns.Add("DbLength", typeof(double));
            table.Rows.Add("Hyperline", 1d);
            table.Rows.Add(DBNull.Value, 1d);
            var filter = new DataFilterCompositAnd();
            filter.AddAnd("Manufacturer", null);
            filter.AddAnd("DbLength", 1d);

            var row = Assert.Single(table.Select(filter.GetFilter(), filter.GetSortOrder()));

            Assert.Equal(DBNull.Value, row["Manufacturer"]);
        }
    }
}
