/*
 * Writes small tables to temporary xlsx files through the Excel generator, reads them back and
 * compares each row as its columns joined with "|". The first test covers the header row and a
 * blank field. The second checks that a blank line does not cut the read short, using both the
 * standalone reader and the generator's own read over a session opened on the saved file. Each
 * file has a random name and is deleted in finally.
 */
using System.IO;
using System.Linq;
using Prisarix.ReportGenerator.Excel;
using Prisarix.Studio;
using Xunit;

namespace Prisarix.Tests.Reports
{
    // ClosedXmlSession keeps the file it saves to in a static field: the tests that write workbooks never run side by side.
    [Collection("Excel workbooks")]
    public class ExcelReportTests
    {
        [Fact]
        public void AWrittenTableReadsBackWithItsHeaderAndItsRows()
        {
            var table = new AcadTableData();
            table.AddColumn("Cable", 30);
            table.AddColumn("Length", 12);
            table.Content.Add(Line("VVG 3x2.5", "42"));
            table.Content.Add(Line("NYM 5x1.5", ""));
            // GetRandomFileName gives a name with its own random extension, so ".xlsx" is appended
            // after it, as in name.ext.xlsx.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");

            try
            {
                // The file is read only after GenerateDocument has returned, so the assertions see
                // what was saved.
                new ExcelGenerator(ClosedXmlSession.TryCreateExcelSession(file), new[] { new ExcelSheet("Cables", table, null, true) }).GenerateDocument();
                var rows = new ExcelReader().Read(file);

                // The header row is read back too; a blank field comes back empty.
                Assert.Equal(new[] { "Cable|Length", "VVG 3x2.5|42", "NYM 5x1.5|" }, rows.Select(r => string.Join("|", r.Columns)).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ATableWithABlankLineReadsBackWithAllItsRows()
        {
            var table = new AcadTableData();
            table.AddColumn("Cable", 30);
            table.AddColumn("Length", 12);
            table.Content.Add(Line("VVG 3x2.5", "42"));
            // Every field is empty. With 42 and 7 around it, a read that stopped at the first
            // empty row would return only the header and the first cable.
            table.Content.Add(Line("", ""));
            table.Content.Add(Line("NYM 5x1.5", "7"));
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");

            try
            {
                new ExcelGenerator(ClosedXmlSession.TryCreateExcelSession(file), new[] { new ExcelSheet("Cables", table, null, true) }).GenerateDocument();

                // The blank line leaves an unused sheet row; both readers skip it and keep the rows after it.
                var expected = new[] { "Cable|Length", "VVG 3x2.5|42", "NYM 5x1.5|7" };
                Assert.Equal(expected, new ExcelReader().Read(file).Select(r => string.Join("|", r.Columns)).ToArray());
                // The second read goes through TryOpenExcelSession on the existing file rather
                // than a new session, so both read paths are held to the same expected rows.
                Assert.Equal(expected, new ExcelGenerator(ClosedXmlSession.TryOpenExcelSession(file)).Read().Select(r => string.Join("|", r.Columns)).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Builds a table line with one field per argument, in argument order, to match the columns
        /// added to the table.
        /// </summary>
        private static AcadTableLineData Line(params string[] fields)
        {
            var line = new AcadTableLineData();
            foreach (string field in fields)
            {
                line.AddField(field);
            }

            return line;
        }
    }
}
