/*
 * Fills the first table of a Word document, opened from a template through the session, with rows
 * of cells, then merges spanned cells and sets custom field values. Write drives the order:
 * PrepareDocument, table selection, and one table row per input row while a progress form counts.
 * After that come MergeCells, the custom fields and finally ReleaseApplication. Spans are recorded
 * in _cellCordToMerge while rows are filled and applied only after all rows exist, since a row
 * span reaches into rows added later. Errors are shown in a message box and yield false instead of
 * propagating.
 */
using ClosedXML.Excel;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Project;
using Prisarix.ReportGenerator.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Prisarix.ReportGenerator.Documents;

public sealed class MsWordReportGenerator : MsWordReport
{
    /// <summary>
    /// Maps a cell's top-left position to its extra extent: the rows and columns beyond the first,
    /// stored as offsets rather than as an end position.
    /// </summary>
    private readonly IDictionary<Coord, Coord> _cellCordToMerge = new Dictionary<Coord, Coord>();

    public MsWordReportGenerator(IWordSession wordSession)
        : base(wordSession)
    { }

    public IProgress? Progress { get; set; }

    private bool PrepareTable()
    {
        if (!ProjectInfoService.IsFv)
        {
            CwPlatform.ResolveNotNull<IMessageBox>().Show(
                PlatformLocalizationDictionary.ФункционалНезагружен.GetLocalizedString(),
                PlatformLocalizationDictionary.ФункционалНезагруженЗаголовок.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Information);
            return false;
        }

        return SetFirstTable();
    }

    private void FillLastRow(IEnumerable<ICell>? rowData)
    {
        Guard.ThrowIf.Argument.IsNull(rowData, nameof(rowData));

        // Cells go into the table's current last row, starting at column 1. Each cell takes one
        // column whatever its span, and cells past TableColumnCount are dropped.
        var curColumn = 1;
        var curRow = WordSession.TableRowCount;

        foreach (var data in rowData)
        {
            WordSession.SetCellValue(curRow, curColumn, data.Value);

            // Example: a cell at row 3, column 2 with CollumnSpan 3 and RowSpan 1 is stored as
            // (3,2) to (0,2), which MergeCells turns into the range 3,2 to 3,4.
            if (data.CollumnSpan > 1 || data.RowSpan > 1)
            {
                _cellCordToMerge.Add(new Coord(curRow, curColumn), new Coord(data.RowSpan - 1, data.CollumnSpan - 1));
            }

            ++curColumn;

            if (curColumn > WordSession.TableColumnCount)
            {
                break;
            }
        }
    }

    private void MergeCells()
    {
        foreach (var coord in _cellCordToMerge)
        {
            Guard.ThrowIf.Variable.IsNull(coord.Key, nameof(coord.Key));
            Guard.ThrowIf.Variable.IsNull(coord.Value, nameof(coord.Value));
            var fromRow = coord.Key.Row;
            var fromCol = coord.Key.Col;
            var toRow = fromRow + coord.Value.Row;
            var toCol = fromCol + coord.Value.Col;
            // The top-left value is saved, the whole rectangle including that cell is blanked, and
            // the value is put back, so only it remains in the range when Merge runs.
            var temp = WordSession.GetCellValue(fromRow, fromCol);

            for (int i = fromRow; i <= toRow; i++)
            {
                for (int j = fromCol; j <= toCol; j++)
                {
                    WordSession.SetCellValue(i, j, string.Empty);
                }
            }

            WordSession.SetCellValue(fromRow, fromCol, temp);
            WordSession.Merge(fromRow, fromCol, toRow, toCol);
        }
    }

    public bool Write(
        IReadOnlyList<IRow>? rows,
        string templatePath,
        ICustomFieldValuesSource? customFieldValuesSource = null)
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));

        var ret = false;

        try
        {
            // Set before PrepareDocument, which reads it.
            TemplatePath = templatePath;

            // Returning here still passes through finally, so the session is released.
            if (!PrepareDocument())
            {
                return false;
            }

            PrepareTable();

            using (var progressForm = new ProgressForm(rows!.Count))
            {
                progressForm.Show();
                progressForm.ProgressHeaderText =
                    ReportGeneratorLocalizationDictionary.ВыгрузкаДокумента.GetLocalizedString();
                progressForm.Update();

                var processor = CreateRowProcessor();

                foreach (var row in rows)
                {
                    processor(row);
                    progressForm.ProgressValue++;
                }
            }

            // Merges run only once every row exists, because a row span covers rows appended after
            // the spanning cell was written.
            MergeCells();

            if (customFieldValuesSource != null)
            {
                SetCustomFieldValues(customFieldValuesSource);
            }

            // ret becomes true only when every step above finished without an exception.
            ret = true;
        }
        catch (IOException exception)
        {
            // An IOException gets its own message; any other exception falls to the general
            // handler below.
            CwPlatform.ResolveNotNull<IMessageBox>().Show(
                ReportGeneratorLocalizationDictionary.
                    ВозниклаОшибкаПриГенерацииДокумента_ДокументСТакимИменемСейчасОткрытИИспользуется_ЗакройтеФайлИПовторитеГенерацию,
                PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);

            WriteLog(exception);
        }
        catch (Exception exception)
        {
            CwPlatform.ResolveNotNull<IMessageBox>().Show(
                ReportGeneratorLocalizationDictionary.
                    ВозниклаОшибкаПриГенерацииДокумента_ВозможноВозможно_ШаблонПоврежден,
                PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);

            WriteLog(exception);
        }
        finally
        {
            // Errors while releasing are swallowed, so Write still returns ret.
            try
            {
                ReleaseApplication();
            }
            catch (Exception)
            { }
        }

        return ret;
    }

    private Action<IRow> CreateRowProcessor()
    {
        Action<IRow>? processor = null;

        // The first row fills the row already in the table. FillForFirst then swaps processor, so
        // every later row first appends an empty row and fills that one.
        void FillForFirst(IRow firstRow)
        {
            FillRow(firstRow);
            processor = nextRow =>
            {
                WordSession.AddEmptyRow();
                FillRow(nextRow);
            };
        }

        void FillRow(IRow row)
        {
            Guard.ThrowIf.Variable.IsNull(row?.Cells, nameof(row.Cells));
            FillLastRow(row.Cells);
        }

        processor = FillForFirst;
        // The returned lambda reads processor at each call, so the swap made by FillForFirst takes
        // effect; returning processor itself would keep calling FillForFirst.
        return row => processor(row);
    }

    private void WriteLog(Exception exp)
    {
        // Logging happens only when a file named log.txt sits in the template's directory; a null
        // directory is combined as an empty string.
        var templatePath = Path.GetDirectoryName(TemplatePath);

        if (File.Exists(OS.PathCombiner.Combine(templatePath ?? string.Empty, "log.txt")))
        {
            ExceptionLogger.Log(exp, "MsWord can't create application");
        }
    }

    /// <summary>
    /// Row and column pair, used both as a cell position and as a span offset.
    /// </summary>
    private sealed class Coord
    {
        public Coord(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; }

        public int Col { get; }
    }
}
