/*
 * Update command for the device node report. It requests no tables and returns empty main data.
 * Its sub-step creates a single empty table under the report schema name.
 */
namespace Prisarix.Heating.AddIn.Report.HeatingDeviceNodes
{
    using System.Collections.Generic;
    using System.Data;
    using Prisarix.CAE.Report;
    using Prisarix.CAE.Report._Common;
    using Prisarix.Data;
    using Prisarix.Heating.Reports;

    public class HtDeviceRootUpdateCmd: IUpdateCommand
    {
        // здесь определяем нужные таблицы
        public List<string> GetTableNames(Report report)
        {
            // An empty list means that no source tables are read.
            return new List<string>();
        }


        // два функции выполняют основную работу
        public UpdateCommandData GetMainData(List<string> tables, Report report)
        {
            UpdateCommandData ucd = new UpdateCommandData();
            return ucd;
        }

        /// <summary>
        /// The table is keyed by HtDeviceNodeListReport.SoundTableSchemaName, the same name that
        /// HtDeviceNodeListParams uses for its schema.
        /// </summary>
        public UpdateCommandData SubGetData(List<string> tables, List<string> newTables, Report report)
        {
            // ReSharper disable once RedundantCollectionInitializer
            UpdateCommandData updateCommandData = new UpdateCommandData()
            {
            };
            // создаем гарантированно пустую таблицу
            updateCommandData.CreationTables.Add(HtDeviceNodeListReport.SoundTableSchemaName, new DataTable());
            return updateCommandData;
        }
    }
}
