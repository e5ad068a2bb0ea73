using System.Collections.Generic;

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Data
{
    /// <summary>
    /// Интерфейс импорта из Excel
    /// </summary>
    internal interface IExcelImporter
    {
        /// <summary>
        /// Выполнить импорт
        /// </summary>
        /// <param name="rows"> Строки</param>
        void Import(Prisarix.Reflection.IItemType itemType, IReadOnlyList<IRow> rows );

        /// <summary>
        /// Shows the log collected by the last import.
        /// </summary>
        void ShowLog();

        IImportExportLog GetLog();
    }
}
