/*
 * Collects rows of entity positions for one rectangular zone and flattens them into a single list
 * of points. The constructor makes sure Width is never larger than Length and records whether it
 * had to swap them. Rows are then added in order with AddRow. GetGridCoordinates places each row
 * along Y, offset by the summed RowWidth of the rows before it, and swaps X and Y back if the
 * sizes were swapped. The order in which rows are added therefore decides where each row lands.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
    /// <summary>
    ///  Класс, описывающий сетку объектов в помещении.
    /// </summary>
    internal sealed class EntitiesGrid
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EntitiesGrid(IEntityToRectZoneInstallData data)
        {
            Guard.ThrowIf.Argument.IsNull(data, "data");
            // If the zone is wider than it is long, the sides are swapped so that Length is the
            // longer side. For example, ZoneWidth 6 and ZoneLength 4 give Width 4, Length 6 and
            // _revertSizes true. Equal sides take the unswapped path.
            if (data.ZoneWidth > data.ZoneLength)
            {
                Width = data.ZoneLength;
                Length = data.ZoneWidth;
                _revertSizes = true;
                return;
            }
            Width = data.ZoneWidth;
            Length = data.ZoneLength;
            _revertSizes = false;
        }

        /// <summary>
        ///  Длина сетки.
        /// </summary>
        public double Length { get; }

        /// <summary>
        ///  Ширина сетки.
        /// </summary>
        public double Width { get; }

        /// <summary>
        ///  Добавляет ряд координат объектов в сетку.
        /// </summary>
        /// <param name="gridRow">Добавляе ряд.</param>
        public void AddRow(EntitiesGridRow gridRow)
        {
            Guard.ThrowIf.Argument.IsNull(gridRow, "gridRow");
            _gridRows.Add(gridRow);
        }

        /// <summary>
        ///  Возвращает координаты объектов.
        /// </summary>
        public IReadOnlyList<Point3d> GetGridCoordinates() => GetGridCoordinatesInternal().ToList();

        /// <summary>
        ///  Возвращает координаты объектов.
        /// </summary>
        private IEnumerable<Point3d> GetGridCoordinatesInternal()
        {
            // This is the Y offset of the current row. It starts at 0, so points in the first row
            // keep their own Y.
            double currentRowPosition = 0;
            for (int rowIndex = 0; rowIndex < Rows.Count; rowIndex++)
            {
                EntitiesGridRow? row = Rows[rowIndex];
                Guard.ThrowIf.Variable.IsNull(row, "row");
                foreach (Point3d point in row.Entities)
                {
                    // The point is shifted by the offset and Z is forced to 0. For example, if the
                    // first row has RowWidth 2, the point (1, 1) in the second row becomes (1, 3).
                    Point3d point3Dadd = new Point3d(point.X, point.Y + currentRowPosition, 0);
                    if (_revertSizes)
                    {
                        // The axes are swapped back to the zone's original orientation, so (1, 3)
                        // is yielded as (3, 1).
                        yield return new Point3d(point3Dadd.Y, point3Dadd.X, 0);
                        continue;
                    }
                    yield return point3Dadd;
                }
                // The offset moves forward only after all of the row's points are yielded, so each
                // row's width sets the base of the next row.
                currentRowPosition += row.RowWidth;
            }
        }

        /// <summary>
        ///  Ряды сетки.
        /// </summary>
        public IReadOnlyList<EntitiesGridRow> Rows
        {
            get
            {
                // This returns the live list rather than a copy, so it reflects later AddRow
                // calls.
                return _gridRows;
            }
        }

        private readonly List<EntitiesGridRow> _gridRows = new List<EntitiesGridRow>();

        private readonly bool _revertSizes;
    }
}
