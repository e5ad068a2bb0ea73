/*
 * A table row held as a list of ICell, with a value lookup by column index that tolerates indexes
 * out of range.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Utils
{
    public sealed class Row : IRow
    {
        public Row()
        {
        }

        /// <summary>
        /// Fills the row with size empty, non-digit cells; a size of zero or less leaves the row
        /// empty.
        /// </summary>
        public Row(int size)
        {
            for (int i = 0; i < size; i++)
            {
                Cells.Add(new Cell(string.Empty, false));
            }
        }

        public List<ICell> Cells { get; set; } = new List<ICell>();

        public List<string?> Columns
        {
            // Builds a new list on every get, so changing the returned list does not change Cells.
            get { return Cells.Select(cell => cell.Value).ToList(); }
        }

        /// <summary>
        /// Indexes out of range give an empty string, but an existing cell can still return null.
        /// </summary>
        public string? GetValueForColumn(int columnIndex)
        {
            if (columnIndex < 0)
            {
                return string.Empty;
            }

            if (columnIndex >= Cells.Count)
            {
                return string.Empty;
            }

            return Cells[columnIndex].Value;
        }
    }
}
