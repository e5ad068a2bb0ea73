namespace Prisarix.Data
{
    using System.Collections.Generic;
    using Prisarix.Data.Localization;
    using Prisarix.Platform.Localization;

    /// <summary>
    /// Набор данных колонки Excel файла
    /// </summary>
    public class ExcelColumn
    {
        /// <summary>
        /// Index -1 is what ExcelColumn.Empty uses and what import profiles treat as "no column".
        /// </summary>
        public ExcelColumn(string column, int index)
        {
            Column = column;
            ColumnIndex = index;
        }

        /// <summary>
        /// Duplicate values are stored once, and enumeration order is not guaranteed.
        /// </summary>
        private readonly HashSet<string> _values = new HashSet<string>();

        /// <summary>
        /// Добавление значения
        /// </summary>
        /// <param name="value"></param>
        public void AddValue(string value)
        {
            _values.Add(value);
        }

        /// <summary>
        /// Имя колонки
        /// </summary>
        public string Column { get; }

        /// <summary>
        /// Все значения по данной колонке
        /// </summary>
        public IEnumerable<string> Values => _values;

        /// <summary>
        /// Индекс колонки
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return Column;
        }

        /// <summary>
        /// A single shared instance whose text is localized once, when the static property is first
        /// initialized.
        /// </summary>
        public static ExcelColumn Empty { get; } =
            new ExcelColumn(DataBaseLocalizationDictionary._НеВыбрано_.GetLocalizedString(), -1);
    }
}
