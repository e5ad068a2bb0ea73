/*
 * Turns tabular data into a single-sheet Excel document and reads such documents back as rows.
 * Data comes in by one of two routes. The reflecting constructor lets Report describe the columns
 * and render each object to strings. Write takes the first IRow as the header and the rest as
 * content, and also records merge areas in _cellsKit. GenerateDocument then hands _tableData and
 * _cellsKit to one ExcelSheet and an ExcelOutput, with the open and location options taken from
 * CaeDocumentGenerator. AddImage and AddBorder add to whatever _tableData holds at that moment.
 */
using System;
using System.Collections.Generic;
using Prisarix.Reflection;
using Prisarix.ReportGenerator.Data;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Studio;
using static Prisarix.Studio.DataGridReport;
using Report = Prisarix.Studio.DataGridReport.Report;
using Prisarix.Utils;
using Prisarix.Utils.Excel;
using System.Linq;

namespace Prisarix.DocumentReport
{
    /// <summary>
    /// Выполняет генерацию документа с таблицей из данных AcadTableData
    /// </summary>
    public sealed class CaeTableGenerator : IExcelGenerator
    {
        /// <summary>
        /// Both fields start empty, so the parameterless constructor gives a generator that works
        /// as is; the reflecting constructor replaces _tableData, and Write replaces both fields.
        /// </summary>
        AcadTableData _tableData = new AcadTableData();
        CellsKit _cellsKit = new CellsKit();


        /// <summary>
        /// Создает объект генератора данных по типу записей в таблице и списку записей 
        /// </summary>
        /// <param name="recordType">Тип записи из таблицы</param>
        /// <param name="recordList">Список записей из таблицы</param>
        /// <param name="isPrintHead">Печатать ли заголовки таблицы</param>
        public CaeTableGenerator(Type recordType, System.Collections.IList recordList, bool isPrintHead)
        {
            var report = new Report();

            report.Initialize(recordType, recordList);

            List<ColumnInfo> infoList = report.ColumnInfoList;

            _tableData = new AcadTableData();
            foreach (ColumnInfo ci in infoList)
                _tableData.AddColumn(ci, isPrintHead);

            // Adds one line per object in report.DataList, built from the strings that Report
            // renders for that object.
            foreach (var obj in report.DataList)
                _tableData.Content.Add(CreateRecord(report.GetObjectData(obj), obj));
        }

        public CaeTableGenerator()
        {
        }


        /// <summary>
        /// Copies the strings into fields in array order. When the object implements IRecordColor,
        /// its ARGB components are stored on the line; for other objects the line's color values
        /// are left untouched.
        /// </summary>
        static AcadTableLineData CreateRecord(string[] dataArr, object obj)
        {
            var line = new AcadTableLineData();
            for (int i = 0; i < dataArr.Length; i++)
                line.AddField(dataArr[i]);

            if (obj is IRecordColor rc)
            {
                CwColor cwc = rc.RecordColor;
                line.ColorA = cwc.A;
                line.ColorR = cwc.R;
                line.ColorG = cwc.G;
                line.ColorB = cwc.B;
            }

            return line;
        }

        public void GenerateDocument(string? defaultFileName = null)
        {
            // Passes true for the header flag, so the header row is printed on this path; Write
            // reaches GenerateDocument through this overload.
            GenerateDocument(true, defaultFileName);
        }

        public void GenerateDocument(bool printHeader, string? defaultFileName = null)
        {
            // The sheet gets an empty name together with the current table, the merge kit and the
            // header flag.
            var excelSheet = new ReportGenerator.Excel.ExcelSheet(string.Empty, _tableData, _cellsKit, printHeader);
            var excelOutput = new ReportGenerator.Excel.ExcelOutput();

            var data = new AcadTableWriteData
            {
                IsOpenDocumentAfterCreation = CaeDocumentGenerator.IsOpenDocumentAfterCreation,
                IsUserLocationSelect = CaeDocumentGenerator.IsUserLocationSelect,
                FileName = defaultFileName
            };

            excelOutput.CreateDocument(new List<ReportGenerator.Excel.ExcelSheet>{excelSheet}, data);
       }

        #region [IExcelGenerator]

        public void Write(List<IRow> rows, string defaultFileName)
        {
            // The reset runs before the empty check, so an empty rows list leaves an empty table
            // and writes no document. It also drops any image or border configs added before this
            // call.
            _tableData = new AcadTableData();
            _cellsKit = new CellsKit();

            if (rows.Count == 0)
            {
                return;
            }

            //add columns
            int cn = rows[0].Columns.Count;
            for (int i = 0; i < cn; i++)
            {
                // A header cell width of zero or less falls back to 30.
                var width = rows[0].Cells[i].Width > 0 ? rows[0].Cells[i].Width : 30;
                _tableData.AddColumn(rows[0].Columns[i], width, rows[0].Cells[i].Digit);

                // Merge positions use 1-based sheet coordinates, and the header row is sheet row
                // 1.
                if (rows[0].Cells[i].CollumnSpan > 1 || rows[0].Cells[i].RowSpan > 1)
                    _cellsKit.CellsToMerge.Add(new CellsKit.CellCoord(1, i + 1), rows[0].Cells[i] as Cell);
            }

            //add content
            for (int i = 1; i < rows.Count; i++)
            {
                var row = new AcadTableLineData();
                // Content fields come from the row's Columns strings; the cell objects are read
                // only for their spans.
                row.Fields.AddRange(rows[i].Columns);
                _tableData.Content.Add(row);
                for (int j = 0; j < rows[i].Cells.Count; j++)
                {
                    ICell cell = rows[i].Cells[j];
                    // rows[i] becomes sheet row i + 1 and cell j becomes column j + 1, so a
                    // spanning cell at rows[2].Cells[0] is registered at (3, 1).
                    if (cell.CollumnSpan > 1 || cell.RowSpan > 1)
                        _cellsKit.CellsToMerge.Add(new CellsKit.CellCoord(i + 1, j + 1), cell as Cell);
                }
            }

            GenerateDocument(defaultFileName);
        }

        public List<IRow> Read(string fileName)
        {
            // When ProjectInfoService.IsFv is false, the file is never opened: the user sees a
            // notice and gets an empty list.
            if (!Platform.Project.ProjectInfoService.IsFv)
            {
                CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>()
                    .Show(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ДоступноТолькоВКоммерческойВерсииПрограммного), //Доступно только в коммерческой версии программного продукта
                          Platform.Localization.LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ОперацияНеВыполнена), //Операция не выполнена
                          Platform.PlatformIfaces.MessageBoxButton.OK,
                          Platform.PlatformIfaces.MessageBoxImage.Information);

                return new List<IRow>();
            }

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();

            var rows = new List<IRow>();
            // The wait cursor stays on until the using block ends, which covers the open, the read
            // and the trace.
            using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Wait))
            {
                try
                {
                    var excelSession = ReportGenerator.Excel.ClosedXmlSession.TryOpenExcelSession(fileName);
                    // A null session, which TryOpenExcelSession returns for an empty file name, is
                    // turned into an exception so it reaches the same error message as a failed
                    // open or read.
                    if (excelSession == null)
                        throw new Exception();

                    var generator = new ReportGenerator.Excel.ExcelGenerator(excelSession);
                    rows.AddRange(generator.Read());
                }
                catch(Exception)
                {
                    CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>()
                        .Show(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(ReportGenerator.Localization.ReportGeneratorLocalizationDictionary.НеУдалосьПрочитатьMSExcel_Возможно_ФайлОткрытВДругомПриложении_),
                              PlatformLocalizationDictionary.Ошибка, 
                              Platform.PlatformIfaces.MessageBoxButton.OK, 
                              Platform.PlatformIfaces.MessageBoxImage.Error);
                    // Any failure shows the error box and returns an empty list.
                    return new List<IRow>();
                }

                // The elapsed time is traced only after a successful read.
                System.Diagnostics.Trace.WriteLine($"IExcelGenerator.Read: {stopwatch.Elapsed}");
            }

            return rows;
        }

        public void AddImage(ImageInsertConfig config)
        {
            // The config goes into the current _tableData and is used by the next GenerateDocument
            // call; a later Write replaces that table.
            _tableData.AddImage(config);
        }

        public void AddBorder(BorderConfig config)
        {
            _tableData.AddBorder(config);
        }

        #endregion
    }
}
