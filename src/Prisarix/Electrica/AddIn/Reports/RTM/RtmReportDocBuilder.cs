/*
 * Draws a load table into the drawing from a list of RtmViewRecord rows. BuildDwgDocument first
 * checks the project flag, then sets up a WsReportTable from fixed template paths and text styles
 * that the report service looks up by key. It adds sixteen columns and one row per record, filling
 * each row through the private array class that fixes the column order. The filled table and the
 * stamp field keys and values then go to the report service's MakeReport in one call.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Project;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.RTM
{
    [Component]
    public sealed class RtmReportDocBuilder : IRtmReportDocBuilder
    {
        #region Своиства

        public string ContentStyle { get; set; } = "Standart";
        public string HeaderStyle { get; set; } = "Standart";
        public double ContentHeight { get; set; } = 2.5;
        public double HeaderHeight { get; set; } = 2.5;

        #endregion

        #region Поля

        private readonly IAcadReportService _acadReportService;
        private readonly IMessageBox _messageBox;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Both services are checked here, so a null argument fails at construction rather than
        /// when a report is drawn.
        /// </summary>
        public RtmReportDocBuilder(
            IAcadReportService acadReportService,
            IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(acadReportService, "acadReportService");
            Guard.ThrowIf.Argument.IsNull(messageBox, "messageBox");

            _acadReportService = acadReportService;
            _messageBox = messageBox;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Only runs when ProjectInfoService.IsFv is set; otherwise it shows a registration message
        /// and draws nothing.
        /// </summary>
        public void BuildDwgDocument(List<RtmViewRecord> rtmRecords)
        {
            if (!ProjectInfoService.IsFv)
            {
                _messageBox.Show(LicenseMessageStrs.NeedRegistrationMessage,
                    LicenseMessageStrs.NeedRegistrationTitle, MessageBoxButton.OK,
                    MessageBoxImage.Information);

                return;
            }

            // Header and content text style and height are read from the report service for the
            // two style keys on every call, so a change to those styles shows up on the next
            // build.
            var reportTable = new WsReportTable
            {
                // Шаблоны
                RowPath = @"Rtm\RTM",
                HeaderPath = @"Rtm\RTM",
                PerStartLines = 21,
                PerNextLines = 26,
                NumberColName = string.Empty,
                PageFormat = @"ISO_A3_(420.00_x_297.00_MM)",
                FirstPage = @"Rtm\A3(420x297)-1",
                OtherPage = @"Rtm\A3(420x297)-2",
                IsNumerical = false,
                HeaderStyle = _acadReportService.GetTextStyle(ElTextStyles.RTM_REPORT_HEAD_STYLE),
                HeaderHeight = _acadReportService.GetTextHeight(ElTextStyles.RTM_REPORT_HEAD_STYLE),
                ContentStyle = _acadReportService.GetTextStyle(ElTextStyles.RTM_REPORT_CONT_STYLE),
                ContentHeight = _acadReportService.GetTextHeight(ElTextStyles.RTM_REPORT_CONT_STYLE)
            };

            // Columns are named C_1 to C_16, 1-based, and must match RtmViewRecordDataArray.Count.
            // The template is expected to use the same names.
            for (var i = 1; i <= RtmViewRecordDataArray.Count; ++i)
            {
                reportTable.AddColumn($"C_{i}");
            }

            // An empty list gives a table with its sixteen columns and no rows. A null list throws
            // NullReferenceException here, after the table is set up but before anything is drawn.
            foreach (var record in rtmRecords)
            {
                var row = reportTable.AddNewRecord();
                // Each record is copied into a fresh sixteen-string array, so every row reads its
                // values in the same fixed order.
                var recordValues = new RtmViewRecordDataArray(record);
                for (var i = 1; i <= RtmViewRecordDataArray.Count; ++i)
                {
                    // Column C_i gets array index i - 1.
                    row[$"C_{i}"] = recordValues[i - 1];
                }
            }

            var docDataProvider = CwPlatform.ResolveNotNull<ICaeDocDataProvider>();
            // Stamp fields come from the report stamp provider, and their keys and values go in as
            // two parallel lists in the same order.
            docDataProvider.Document = CwPlatform.ResolveNotNull<IReportStampInfoProvider>();
            var customFieldValues = docDataProvider.GetCustomFieldValues();
            // Runs only after every row is filled, so the report is drawn from the complete table
            // in one pass.
            _acadReportService.MakeReport(reportTable, new List<string>(customFieldValues.Keys),
                new List<string>(customFieldValues.Values));
        }

        #endregion

        /// <summary>
        /// Fixes the left-to-right column order of the load table. Reordering the entries reorders
        /// the drawn columns.
        /// </summary>
        private sealed class RtmViewRecordDataArray
        {
            /// <summary>
            /// Sets both the number of columns BuildDwgDocument creates and the size of the backing
            /// array. With 16, the columns are C_1 to C_16 and the indices are 0 to 15. Adding a
            /// field means raising this value and assigning the new index.
            /// </summary>
            public const int Count = 16;

            private readonly string[] _array;

            public RtmViewRecordDataArray(RtmViewRecord rtmViewRecord)
            {
                // Any slot left unassigned stays null and is written to its column as null.
                _array = new string[Count];
                _array[0] = rtmViewRecord.Name;
                _array[1] = rtmViewRecord.PhasePrp;
                _array[2] = rtmViewRecord.NPrp;
                _array[3] = rtmViewRecord.PsPrp;
                _array[4] = rtmViewRecord.PnPrp;
                _array[5] = rtmViewRecord.KiPrp;
                _array[6] = rtmViewRecord.CosTgPrp;
                _array[7] = rtmViewRecord.KiPnPrp;
                _array[8] = rtmViewRecord.KiPnTgPrp;
                _array[9] = rtmViewRecord.Nps2Prp;
                _array[10] = rtmViewRecord.NefPrp;
                _array[11] = rtmViewRecord.KpPrp;
                _array[12] = rtmViewRecord.PpPrp;
                _array[13] = rtmViewRecord.QpPrp;
                _array[14] = rtmViewRecord.SpPrp;
                _array[15] = rtmViewRecord.IpPrp;
            }

            /// <summary>
            /// An index outside 0 to Count - 1 throws IndexOutOfRangeException. The loop in
            /// BuildDwgDocument reads only indices 0 to 15.
            /// </summary>
            public string this[int i] => _array[i];
        }
    }
}
