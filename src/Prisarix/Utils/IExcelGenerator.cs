using System.Collections.Generic;

namespace Prisarix.Utils
{
    /// <summary>
    /// Записывает строки таблицы в документ Excel и читает их из него.
    /// </summary>
    public interface IExcelGenerator
    {
        /// <summary>
        /// Записывает строки в новый документ; имя файла предлагается пользователю (null - имя по умолчанию).
        /// </summary>
        void Write(List<IRow> rows, string defaultFileName);

        /// <summary>
        /// Читает строки первого листа документа; пустой список, если прочитать не удалось.
        /// </summary>
        List<IRow> Read(string fileName);
    }
}
