using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Prisarix.ReportGenerator.Documents;
using Xunit;

namespace Prisarix.Tests.Reports
{
    /// <summary>
    /// The Word session that the report generator writes its rows through (behind the generator's licence check):
    /// the template's table keeps its header, the first row fills the template's last row and each further row is a
    /// blank copy of it; a line break in a value becomes a break in the cell.
    /// </summary>
    public class WordReportTests
    {
        [Fact]
        public void RowsWrittenIntoTheTemplatesTableReadBackUnderItsHeader()
        {
            string template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            string result = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            using (var document = WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                document.AddMainDocumentPart().Document = new Document(new Body(new Table(Row("Cable", "Length"), Row("", ""))));
            }

            try
            {
                var session = OpenXmlWordSession.TryCreateWordSession(result);
                Assert.True(session.AddDocument(template, null, true));
                session.SetCellValue(session.TableRowCount, 1, "VVG 3x2.5");
                session.SetCellValue(session.TableRowCount, 2, "42");
                session.AddEmptyRow();
                session.SetCellValue(session.TableRowCount, 1, "NYM 5x1.5\nreserve");
                session.ReleaseApplication();

                using (var document = WordprocessingDocument.Open(result, false))
                {
                    var rows = document.MainDocumentPart.Document.Body.Descendants<TableRow>()
                        .Select(row => string.Join("|", row.Elements<TableCell>().Select(cell => string.Concat(cell.Descendants<Text>().Select(text => text.Text)))))
                        .ToArray();
                    Assert.Equal(new[] { "Cable|Length", "VVG 3x2.5|42", "NYM 5x1.5reserve|" }, rows);
                    Assert.Single(document.MainDocumentPart.Document.Body.Descendants<TableRow>().Last().Descendants<Break>());
                }
            }
            finally
            {
                File.Delete(template);
                File.Delete(result);
            }
        }

        [Fact]
        public void ACellClearedAndGivenItsValueBackAsASpanningCellIsMergedHoldsThatValueOnce()
        {
            string template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            string result = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            using (var document = WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // the pattern row's cell holds a bold run without text
                document.AddMainDocumentPart().Document = new Document(new Body(new Table(Row("Cable"),
                    new TableRow(new TableCell(new Paragraph(new Run(new RunProperties(new Bold()))))))));
            }

            try
            {
                var session = OpenXmlWordSession.TryCreateWordSession(result);
                Assert.True(session.AddDocument(template, null, true));
                session.SetCellValue(session.TableRowCount, 1, "VVG 3x2.5\nreserve");
                // as MsWordReportGenerator.MergeCells does for a cell with a span
                string value = session.GetCellValue(session.TableRowCount, 1);
                session.SetCellValue(session.TableRowCount, 1, string.Empty);
                session.SetCellValue(session.TableRowCount, 1, value);
                session.ReleaseApplication();

                using (var document = WordprocessingDocument.Open(result, false))
                {
                    var row = document.MainDocumentPart.Document.Body.Descendants<TableRow>().Last();
                    Assert.Equal("VVG 3x2.5reserve", string.Concat(row.Descendants<Text>().Select(text => text.Text)));
                    Assert.Single(row.Descendants<Break>());
                }
            }
            finally
            {
                File.Delete(template);
                File.Delete(result);
            }
        }

        [Fact]
        public void DocPropertyFieldsShowTheValuesOfTheirOwnProperties()
        {
            string template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            string result = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            using (var document = WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                document.AddMainDocumentPart().Document = new Document(new Body(Field("DesignerFull", "old full name"), Field("Designer", "old name"), new Table(Row("Cable"))));
            }

            try
            {
                var session = OpenXmlWordSession.TryCreateWordSession(result);
                Assert.True(session.AddDocument(template, null, true));
                // longest name first, as MsWordReport sets them
                session.SetCustomProperty("DesignerFull", "Ivanov I. I.");
                session.SetCustomProperty("Designer", "Ivanov");
                session.ReleaseApplication();

                using (var document = WordprocessingDocument.Open(result, false))
                {
                    var texts = document.MainDocumentPart.Document.Body.Elements<Paragraph>()
                        .Select(paragraph => string.Concat(paragraph.Descendants<Text>().Select(text => text.Text))).ToArray();
                    Assert.Equal(new[] { "Ivanov I. I.", "Ivanov" }, texts);
                }
            }
            finally
            {
                File.Delete(template);
                File.Delete(result);
            }
        }

        [Fact]
        public void APropertyNameSplitOverRunsIsReplacedAndTheParagraphKeepsItsBreakAndBoldText()
        {
            string template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            string result = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".docx");
            using (var document = WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                document.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new Run(new Text("Desi")), new Run(new Text("gner")), new Run(new Break()),
                        new Run(new RunProperties(new Bold()), new Text("signed"))),
                    new Table(Row("Cable"))));
            }

            try
            {
                var session = OpenXmlWordSession.TryCreateWordSession(result);
                Assert.True(session.AddDocument(template, null, true));
                session.SetCustomProperty("Designer", "Ivanov");
                session.ReleaseApplication();

                using (var document = WordprocessingDocument.Open(result, false))
                {
                    var paragraph = document.MainDocumentPart.Document.Body.Elements<Paragraph>().Single();
                    Assert.Equal("Ivanovsigned", string.Concat(paragraph.Descendants<Text>().Select(text => text.Text)));
                    Assert.Single(paragraph.Descendants<Break>());
                    Assert.Equal("signed", paragraph.Elements<Run>().Single(run => run.RunProperties?.Bold != null).InnerText);
                }
            }
            finally
            {
                File.Delete(template);
                File.Delete(result);
            }
        }

        private static Paragraph Field(string property, string shown) => new Paragraph(
            new Run(new FieldChar { FieldCharType = FieldCharValues.Begin }),
            new Run(new FieldCode(" DOCPROPERTY  " + property + "  \\* MERGEFORMAT ")),
            new Run(new FieldChar { FieldCharType = FieldCharValues.Separate }),
            new Run(new Text(shown)),
            new Run(new FieldChar { FieldCharType = FieldCharValues.End }));

        private static TableRow Row(params string[] texts) =>
            new TableRow(texts.Select(text => new TableCell(new Paragraph(new Run(new Text(text))))));
    }
}
