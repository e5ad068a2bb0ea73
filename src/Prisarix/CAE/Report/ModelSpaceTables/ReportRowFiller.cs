/*
 * Fills one row block with the cell values of the row at rowNumber and returns the height the row
 * needs. The cells go into text widgets named COLUMN1 to COLUMNn. The height is the largest value,
 * over all cells, of the text's actual height plus twice its vertical distance below
 * currentPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Report.ModelSpaceTables
{
    /// <summary>
    ///     Заполнитель строк полей.
    /// </summary>
    [Component(Singletone = false)]
    internal sealed class ReportRowFiller : IReportRowFiller
    {
        /// <summary>
        /// FillRow indexes this list directly with rowNumber.
        /// </summary>
        private readonly IReadOnlyList<Utils.IRow> _rows;

        public ReportRowFiller(IReadOnlyList<Utils.IRow> rows)
        {
            Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
            _rows = rows;
        }

        /// <summary>
        /// Index 0 maps to COLUMN1.
        /// </summary>
        private static string GetColumnName(int number) => "COLUMN" + (number + 1);

        /// <summary>
        ///     Заполняем строку.
        /// </summary>
        /// <param name="rowNumber">Номер строки (в заголовке 0).</param>
        /// <param name="userSelectPosition">Базовая точка строки. Начальная координата.</param>
        /// <param name="currentPosition">Текущая позиция. Куда дальше двигаться.</param>
        /// <param name="rowBlock">Блок, в который заносятся значения.</param>
        /// <returns>Высоту активной области.</returns>
        public double FillRow(
            int rowNumber,
            Point3d userSelectPosition,
            Point3d currentPosition,
            IReadOnlyList<Point3d> basePoints,
            IRpBlock rowBlock)
        {
            Guard.ThrowIf.Argument.IsNull(basePoints, nameof(basePoints));
            Guard.ThrowIf.Argument.IsNull(rowBlock, nameof(rowBlock));
            var row = _rows[rowNumber];
            var cellsCount = row.Cells.Count;
            var texts = Enumerable.Range(0, cellsCount)
                .Select(GetColumnName)
                .SelectNotNull(rowBlock.GetWidget )
                .OfType<IRpText>()
                .ToArray();
            // A widget that is missing, or present but not a text, causes an ArgumentException.
            if(texts.Length != cellsCount)
                throw new ArgumentException("Block has no necessary text widgets");
            var maxHeight = 0.0;
            for (var i = 0; i < cellsCount; i++)
            {
                texts[i].SetText(row.Cells[i].Value);
                
                // Counting the gap twice allows the same margin above and below the text. For
                // example, a row at Y 100 with text at Y 97 and text height 4 gives 4 + 3·2 = 10.
                var delta = currentPosition.Y - texts[i].Position.Y;
                maxHeight = Math.Max(maxHeight, texts[i].ActualHeight + delta * 2);
            }

            return maxHeight;
        }
    }
}
