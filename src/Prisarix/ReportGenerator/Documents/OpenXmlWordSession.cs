/*
 * Fills a Word document built from a template through the Open XML SDK. TryCreateWordSession only
 * stores the target path. AddDocument copies the template there, opens the copy for editing and
 * remembers the first body table's row count and last row. AddEmptyRow appends blank clones of
 * that row, and SetCellValue and GetCellValue address only the appended rows, with 1-based
 * numbers. Custom properties go through a CustomPropertyReplacer on the same package.
 * ReleaseApplication disposes the package, so it must come after every edit.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Prisarix.ReportGenerator.Data;

namespace Prisarix.ReportGenerator.Documents
{
	public sealed class OpenXmlWordSession : IWordSession
	{
		private readonly string _fileName;
		private DocumentFormat.OpenXml.Packaging.WordprocessingDocument? _wordprocessingDocument;
		private CustomPropertyReplacer? _customPropertyReplacer; 
		/// <summary>
		/// Line-break forms that ParseTextForOpenXml splits on; each split point becomes a Break in
		/// the run.
		/// </summary>
		private static readonly string[] NewlineArray = { System.Environment.NewLine, "\n", "\r\n", "\n\r" };
		/// <summary>
		/// Last row of the template table, kept as the prototype that AddEmptyRow clones; it is set
		/// by AddDocument.
		/// </summary>
		private DocumentFormat.OpenXml.Wordprocessing.TableRow? _originalRow;
		/// <summary>
		/// Number of rows the template table already had. Added rows are addressed past this
		/// offset, so row 1 is the first appended row.
		/// </summary>
		private  int _firstRowIndex;

		/// <summary>
		/// Looked up again on each access: the first table directly in the body, or null before
		/// AddDocument or after ReleaseApplication.
		/// </summary>
		private DocumentFormat.OpenXml.Wordprocessing.Table? CurrentTable => CurrentDocument?.Body?.GetFirstChild<DocumentFormat.OpenXml.Wordprocessing.Table>();
		private DocumentFormat.OpenXml.Wordprocessing.Document? CurrentDocument => _wordprocessingDocument?.MainDocumentPart?.Document;


		private OpenXmlWordSession (string fileName)
		{
			Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
			_fileName = fileName;
		}

		/// <summary>
		/// Touches no file; the path is only stored until AddDocument.
		/// </summary>
		public static IWordSession? TryCreateWordSession(string fileName)
		{
			Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

			return new OpenXmlWordSession(fileName);
		}

		 /// <summary>
		 /// Counts the rows appended after the template ones: a 2-row template plus 3 AddEmptyRow
		 /// calls gives 5 - 2 = 3. Throws OpenXmlSessionException when there is no table.
		 /// </summary>
		 public int TableRowCount => CurrentTable
                      ?.Elements<TableRow>().Count() - _firstRowIndex ?? throw new OpenXmlSessionException();


		 /// <summary>
		 /// Number of cells in the prototype row, or 0 until AddDocument has set it.
		 /// </summary>
		 public int TableColumnCount => _originalRow?.Descendants<TableCell>().Count() ?? 0;

		 public string ResultFileName => _fileName;

		/// <summary>
		/// Appends textualData to run as Text elements separated by Break elements: "a\nb" becomes
		/// Text a, Break, Text b, and an empty string gives one empty Text. Space is preserved so
		/// leading and trailing blanks survive.
		/// </summary>
		private static void ParseTextForOpenXml(Run run, string textualData)
		{
			Guard.ThrowIf.Argument.IsNull(textualData, nameof(textualData));
			Guard.ThrowIf.Argument.IsNull(run, nameof(run));

			var strParts = textualData.Split(NewlineArray, StringSplitOptions.None);

			var i = true;

			foreach (var s in strParts)
			{
				if (!i)
					run.Append(new Break());

				i = false;
				var textElement = new Text {Text = s, Space = SpaceProcessingModeValues.Preserve};
				run.Append(textElement);
			}
		}

		
		/// <summary>
		/// Only template is read, as a file path. It is copied over _fileName, replacing an
		/// existing file. The copy is then opened for editing and switched to the document type, so
		/// it is saved as a normal document.
		/// </summary>
		public bool AddDocument(object? template, object? missing, object? trueValue)
		{
			var templateFileName = (string?) template;

			Guard.ThrowIf.Variable.IsNull(templateFileName, nameof(templateFileName));

        try 
        {
                System.IO.File.Copy(templateFileName, _fileName,true);

                _wordprocessingDocument = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(_fileName, true);
                _wordprocessingDocument.ChangeDocumentType(DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
                _customPropertyReplacer = new CustomPropertyReplacer(_wordprocessingDocument);

				var tbl = CurrentTable;
				// This must run before any row is added, because the count becomes the offset that
				// GetTableCell and TableRowCount use. A template without a table row fails at the
				// guard below.
				_firstRowIndex = tbl?.Elements<TableRow>().Count() ?? 0;
				_originalRow = tbl?.Elements<TableRow>().Last();

                Guard.ThrowIf.Variable.IsNull(_originalRow, nameof(_originalRow));

				return true;
            }
        catch (System.IO.IOException)
            {
                // IO errors, such as the target file being in use, pass through unwrapped; any
                // other failure becomes OpenXmlSessionException.
                throw;
            }
        catch (Exception e)
        {
				throw new OpenXmlSessionException(e);
			}

		}


		public bool SetFirstTable()
		{
			return true;
        }


		/// <summary>
		/// Disposing the editable package writes the changes to _fileName. Clearing the field makes
		/// later table calls find no table.
		/// </summary>
		public void ReleaseApplication()
		{
			_wordprocessingDocument?.Dispose();
			_wordprocessingDocument = null;
		}

		public void StartSetCustomProperty()
		{
		}

		public void FinishSetCustomProperty()
        {
		}

		/// <summary>
		/// Requires AddDocument first, or the guards throw; CustomPropertyReplacer does the
		/// replacement itself.
		/// </summary>
		public void SetCustomProperty(string name, string? value)
		{
			Guard.ThrowIf.Variable.IsNull(CurrentDocument, nameof(CurrentDocument));
			Guard.ThrowIf.Variable.IsNull(_customPropertyReplacer, nameof(_customPropertyReplacer));


			_customPropertyReplacer.ReplaceCustomPropertyField(name, value);
		}


		public void UpdateDocumentFields()
		{

		}


		public bool AddEmptyRow()
		{
			try
			{
				var tbl = CurrentTable;

				if (tbl == null)
					return false;

				// The deep clone keeps the prototype's cell layout and formatting. Only its Text
				// elements are then blanked, so the new row looks like the template's last row
				// without text.
				var rowCopy = (TableRow)_originalRow!.CloneNode(true);

				Guard.ThrowIf.Variable.IsNull(rowCopy, nameof(rowCopy));

				// Clear the content of the row copy
				foreach (var textElement in rowCopy.Descendants<Text>().ToList())
				{
					textElement.Text = string.Empty;
				}

				// Add the new row to the table
				tbl.Append(rowCopy);
			}
			catch (Exception e)
			{
				throw new OpenXmlSessionException(e);
			}

			return true;
        }


		public void SetCellValue(int rowId, int collId, string value)
		{
			try
			{
				// An index past the existing rows or cells throws from ElementAt and comes back as
				// OpenXmlSessionException. The cell is null only when there is no table.
				var foundedCell = GetTableCell(rowId, collId);

                if (foundedCell == null)
					return;

				if (value == null)
				{
					value = string.Empty;
				}

				// Writes into the first run of the cell in place of the text and breaks it already
				// has, so an empty value clears it; a cell without runs gets a new run.
				var run = foundedCell.Descendants<Run>().FirstOrDefault() ?? GetNewCell(foundedCell);
				run.RemoveAllChildren<Text>();
				run.RemoveAllChildren<Break>();

				ParseTextForOpenXml(run, value);
            }
			catch (Exception e)
			{
				throw new OpenXmlSessionException(e);
			}
		}

		/// <summary>
		/// Gives a cell without runs a run of its own. It reuses the cell's first paragraph or
		/// appends a new one, and takes the run properties from OpenXmlHelper for this cell.
		/// </summary>
		private DocumentFormat.OpenXml.Wordprocessing.Run GetNewCell(DocumentFormat.OpenXml.Wordprocessing.TableCell cell)
		{
			var par = cell.Descendants<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().FirstOrDefault();
			if (par == null)
			{
				par = new DocumentFormat.OpenXml.Wordprocessing.Paragraph();
				cell.Append(par);
			}

			var props = OpenXmlHelper.GetRunProperties(cell);
			var run = new DocumentFormat.OpenXml.Wordprocessing.Run { RunProperties = props };
			run.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Text());
			par.Append(run);

			return run;
		}

		


		public string GetCellValue(int cellRow, int cellCol)
		{
			try
			{
				var foundedCell = GetTableCell(cellRow, cellCol);

				if (foundedCell == null)
					return string.Empty;

				// The first run's text as SetCellValue writes it, a break read as a new line; throws,
				// wrapped, if the cell has no run.
				return string.Join(Environment.NewLine, foundedCell.Descendants<Run>().First().Elements<Text>().Select(t => t.Text));
			}
			catch (Exception e)
			{
				throw new OpenXmlSessionException(e);
			}
		}


		/// <summary>
		/// Maps 1-based numbers onto the table: with a 2-row template, rowId 1 and collId 3 select
		/// row index 1 + 2 - 1 = 2 (the first appended row) and cell index 2.
		/// </summary>
		private DocumentFormat.OpenXml.Wordprocessing.TableCell? GetTableCell(int rowId, int collId)
		{
			var tbl = CurrentTable;

			if (tbl == null)
				return null;

			var tableRow = tbl.Descendants<DocumentFormat.OpenXml.Wordprocessing.TableRow>().ElementAt(rowId + _firstRowIndex - 1);
			 
			Guard.ThrowIf.Variable.IsNull(tableRow, nameof(tableRow));

			return tableRow.Descendants<DocumentFormat.OpenXml.Wordprocessing.TableCell>().ElementAt(collId - 1);
		}


		public void Merge(int begRowId, int begCollId, int endRowId, int endColId)
		{
		}
	}
}
