namespace Prisarix.Utils
{
    /// <summary>
    /// Ячейка строки таблицы.
    /// </summary>
    public interface ICell
    {
        /// <summary>
        /// Текст ячейки.
        /// </summary>
        string? Value { get; set; }

        /// <summary>
        /// Число столбцов, которые занимает ячейка.
        /// </summary>
        int CollumnSpan { get; set; }

        /// <summary>
        /// Число строк, которые занимает ячейка.
        /// </summary>
        int RowSpan { get; set; }

        /// <summary>
        /// Значение ячейки - число.
        /// </summary>
        bool Digit { get; set; }

        /// <summary>
        /// Ширина столбца ячейки; 0 - не задана.
        /// </summary>
        double Width { get; set; }
    }
}
