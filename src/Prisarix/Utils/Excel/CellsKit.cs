using System;
using System.Collections.Generic;

namespace Prisarix.Utils.Excel
{
    /// <summary>
    /// Ячейки листа Excel, которые объединяются с соседними по своим <see cref="Cell.RowSpan"/> и
    /// <see cref="Cell.CollumnSpan"/>.
    /// </summary>
    public sealed class CellsKit
    {
        /// <summary>
        /// Левая верхняя ячейка объединения и ячейка с числом занимаемых строк и столбцов.
        /// </summary>
        public Dictionary<CellCoord, Cell> CellsToMerge { get; } = new Dictionary<CellCoord, Cell>();

        /// <summary>
        /// Положение ячейки на листе; строки и столбцы считаются с 1.
        /// </summary>
        public sealed class CellCoord : IEquatable<CellCoord>
        {
            /// <summary>
            /// Создаёт положение ячейки.
            /// </summary>
            public CellCoord(int row, int column)
            {
                Row = row;
                Column = column;
            }

            /// <summary>
            /// Номер строки.
            /// </summary>
            public int Row { get; }

            /// <summary>
            /// Номер столбца.
            /// </summary>
            public int Column { get; }

            /// <inheritdoc/>
            public bool Equals(CellCoord other)
            {
                return other != null && Row == other.Row && Column == other.Column;
            }

            /// <inheritdoc/>
            public override bool Equals(object obj)
            {
                return Equals(obj as CellCoord);
            }

            /// <inheritdoc/>
            public override int GetHashCode()
            {
                return HashCode.Combine(Row, Column);
            }
        }
    }
}
