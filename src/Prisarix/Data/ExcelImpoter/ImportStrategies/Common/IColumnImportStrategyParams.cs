using System;

using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies.Common
{
    /// <summary>
    /// Интерфейс параметров стратегий импорта из Excel
    /// </summary>
    public interface IColumnImportStrategyParams
    {
        /// <summary>
        /// Поле данных
        /// </summary>
        IItemProperty DataField { get; }

        /// <summary>
        /// Набор данных столбца, из которого берется стратегия
        /// </summary>
        ColumnDataFieldImportProfile ImportColumn { get; set; }

        /// <summary>
        /// Source row currently being imported.
        /// </summary>
        IRow Row { get; }

        /// <summary>
        /// Набор данных, к которому принадлежит столбец, который использует данную стратегию для получения данных
        /// </summary>
        IDataTypedSource TypedSource { get; }

        IImportProfileBase ImportProfileBase { get; set; }

        /// <summary>
        /// Index of the column within the row.
        /// </summary>
        int ColumnIndex { get; }

        string ColumnValue { get; }

        /// <summary>
        /// Returns the typed data source for the given source type.
        /// </summary>
        IDataTypedSource GetDataTypedSource(Type dbSourceType);
    }
}
