using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
    /// <summary>
    /// Класс, описывающий ряд объектов.
    /// </summary>
    public sealed class EntitiesGridRow
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public EntitiesGridRow(double rowLength, double rowWidth)
        {
            // Both sizes are stored as given, without validation. The grid uses only RowWidth to
            // offset the next row.
            RowLength = rowLength;
            RowWidth = rowWidth;
        }

        /// <summary>
        /// Длина ряда.
        /// </summary>
        public double RowLength { get; }

        /// <summary>
        /// Ширина ряда.
        /// </summary>
        public double RowWidth { get; }

        /// <summary>
        ///  Добавляет позицию объекта.
        /// </summary>
        /// <param name="xCoordinate">Координата Х.</param>
        /// <param name="yCoordinate">Координата Y.</param>
        public void AddEntity(double xCoordinate, double yCoordinate)
        {
            // Positions are relative to the row. Z is always 0, and the row offset is added by the
            // grid.
            _entitiesPositions.Add(new Point3d(xCoordinate, yCoordinate, 0));
        }

        /// <summary>
        /// Позиции объектов. 
        /// </summary>
        public IReadOnlyList<Point3d> Entities
        {
            get
            {
                return _entitiesPositions;
            }
        }

        private readonly List<Point3d> _entitiesPositions = new List<Point3d>();
    }
}
