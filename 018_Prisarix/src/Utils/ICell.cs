namespace Prisarix.Utils
{
    /// <summary>
    /// One cell of a table row read from or written to a spreadsheet.
    /// </summary>
    public interface ICell
    {
        /// <summary>
        /// The cell's text; null or empty for an empty cell.
        /// </summary>
        string? Value { get; set; }

        /// <summary>
        /// How many columns the cell spans (1 for an ordinary cell).
        /// </summary>
        int CollumnSpan { get; set; }

        /// <summary>
        /// How many rows the cell spans (1 for an ordinary cell).
        /// </summary>
        int RowSpan { get; set; }

        /// <summary>
        /// True when the value is a number and is written as one.
        /// </summary>
        bool Digit { get; set; }

        double Width { get; set; }
    }
}
