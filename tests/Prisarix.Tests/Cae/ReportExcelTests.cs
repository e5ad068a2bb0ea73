using System.IO;
using System.Linq;
using Moq;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.ReportGenerator.Excel;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Xunit;

namespace Prisarix.Tests.Cae
{
    /// <summary>
    /// The CAE reports' "to Excel" command: a report document's table (its pattern's columns and its records) becomes a
    /// sheet named by the document's table page, written to a workbook and read back; a column the pattern hides is left
    /// out of the header and of every row, so each value stays under its own header.
    /// </summary>
    // ClosedXmlSession keeps the file it saves to in a static field: the tests that write workbooks never run side by side.
    [Collection("Excel workbooks")]
    public class ReportExcelTests
    {
        [Fact]
        public void AReportTableIsWrittenWithoutItsHiddenColumnAndReadsBackUnderItsHeaders()
        {
            var pattern = new DocPattern { SchemaName = "Rooms" };
            var table = new PatternDocumentItem();
            pattern.Children.Add(table);
            table.Children.Add(new PatternDocumentColumnItem { Text = "Номер", Width = 10 });
            table.Children.Add(new PatternDocumentColumnItem { Text = "Служебное", Visible = false });
            table.Children.Add(new PatternDocumentColumnItem { Text = "Площадь", Width = 12 });
            var report = new DocReport("Rooms", pattern);
            report.DocRecords.Add(Record(table, "101", "x", "12.5"));
            report.DocRecords.Add(Record(table, "102", "y", ""));
            var document = new RoomSchedule { Report = report };
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");

            try
            {
                var sheet = Assert.Single(new ExcelSheetGeneratorForDocument().GetExcelSheets(document));
                new ExcelGenerator(ClosedXmlSession.TryCreateExcelSession(file), new[] { sheet }).GenerateDocument();
                var rows = new ExcelReader().Read(file);

                Assert.Equal("Помещения", sheet.SheetName);
                Assert.Equal(new[] { "Номер|Площадь", "101|12.5", "102|" }, rows.Select(r => string.Join("|", r.Columns)).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static DocRecord Record(PatternDocumentItem table, params string[] values)
        {
            var record = new DocRecord(table);
            for (int i = 0; i < values.Length; i++)
            {
                record.Fields[i].StringValue = values[i];
            }

            return record;
        }

        private sealed class RoomSchedule : ReportDocument
        {
            public RoomSchedule()
                : base(Mock.Of<IDocSettingsManager>(), Mock.Of<ICaeApplication>())
            {
            }

            public override string DocumentTablePageText => "Помещения";

            public override string GetSchemaName() => "Rooms";

            public override string GetConfigName() => "Rooms";
        }
    }
}
