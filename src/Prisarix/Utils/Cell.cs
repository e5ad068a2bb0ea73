/*
 * A table cell with text, a digit flag, a width and spans that default to 1. The constructor
 * always replaces the empty Value default with its argument, which may be null.
 */
namespace Prisarix.Utils
{
    public class Cell : ICell
    {
        public Cell(string? value)
            : this(value, false)
        {
        }

        public string? Value { get; set; } = string.Empty;

        public int CollumnSpan { get; set; } = 1;

        public int RowSpan { get; set; } = 1;

        public Cell(string? value, bool isDigit)
        {
            Value = value;
            Digit = isDigit;
        }

        public bool Digit { get; set; }

        public double Width { get; set; }
    }
}
