using System.Collections.Generic;

namespace Prisarix.Utils
{
    /// <summary>
    /// Строка таблицы (отчёта, листа Excel): ячейки по столбцам.
    /// </summary>
    public interface IRow
    {
        /// <summary>
        /// Ячейки строки по порядку столбцов.
        /// </summary>
        List<ICell> Cells { get; set; }

        /// <summary>
        /// Значения ячеек строки по порядку столбцов.
        /// </summary>
        List<string?> Columns { get; }

        /// <summary>
        /// Значение ячейки столбца; пустая строка, если столбца с таким индексом нет.
        /// </summary>
        string? GetValueForColumn(int columnIndex);
    }
}
