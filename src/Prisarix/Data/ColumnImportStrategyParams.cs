/*
 * Bundles everything a column import strategy needs to produce a value for one data field from one
 * imported row. The constructor stores the field, the column mapping, the row, the typed source
 * and the import profile. The column index and cell text are derived from these on each read. A
 * sibling typed source for another type is reached through the data source behind TypedSource.
 */
using System;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public sealed class ColumnImportStrategyParams : IColumnImportStrategyParams
    {
        public ColumnImportStrategyParams(IItemProperty dataField, ColumnDataFieldImportProfile column,
                                          IRow row, IDataTypedSource typedSource, IImportProfileBase importProfileBase)
        {
            DataField = dataField;
            ImportColumn = column;
            Row = row;
            TypedSource = typedSource;
            ImportProfileBase = importProfileBase;
        }

        public IItemProperty DataField { get; }
        public ColumnDataFieldImportProfile ImportColumn { get; set; }
        public IRow Row { get; }
        public IDataTypedSource TypedSource { get; }
        public IImportProfileBase ImportProfileBase { get; set; }

        /// <summary>
        /// Yields -1 when no import column is set, so callers can tell that no column is mapped.
        /// </summary>
        public int ColumnIndex => ImportColumn?.Column.ColumnIndex ?? -1;
        /// <summary>
        /// Reads the cell at ColumnIndex, so the result follows any later change to ImportColumn.
        /// </summary>
        public string ColumnValue => Row.Columns[ColumnIndex];
        
        public IDataTypedSource GetDataTypedSource(Type dbSourceType)
        {
            // Requires TypedSource to implement IDataSourceProvider; otherwise the cast throws
            // InvalidCastException.
            return ((IDataSourceProvider)TypedSource).DataSource.DataTypedSources[dbSourceType];
        }
    }
}
