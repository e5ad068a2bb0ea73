using System.Collections.Generic;
using Prisarix.Geometry.Objects;
using Prisarix.Guard;

namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Описание пространственного элемента
    /// </summary>
    public sealed class SpatialElement
    {
        /// <summary>
        /// Spatial elements are exported with their number, name, contour and height; the level id
        /// is used to place them on a level.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Номер пространственного элемента
        /// </summary>
        public string Number { get; }

        /// <summary>
        /// Наименование пространственного элемента
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Контур пространственного элемента
        /// </summary>
        public List<Point3D> Contour { get; }

        /// <summary>
        /// Уникальный индетификатор уровня, к которому привязан пространственный элемент
        /// </summary>
        public string LevelId { get; }

        /// <summary>
        /// Высота пространственного элемента
        /// </summary>
        public double HeightInMm { get; }

        public SpatialElement(string id, string number, string name, List<Point3D> contour, string levelId, double heightInMm)
        {
            ThrowIf.Argument.IsNull(id, nameof(id));
            ThrowIf.Argument.IsNull(number, nameof(number));
            ThrowIf.Argument.IsNull(name, nameof(name));
            // The contour must hold at least one point; the list is stored by reference, so later
            // edits by the caller change this element.
            ThrowIf.Argument.IsNullOrEmpty(contour, nameof(contour));
            ThrowIf.Argument.IsNull(levelId, nameof(levelId));
            // Zero height is allowed; only negative values are rejected. Height is in millimetres,
            // unlike the level elevation, whose unit is not stated.
            ThrowIf.Argument.Negative(heightInMm, nameof(heightInMm));
            Id = id;
            Number = number;
            Name = name;
            Contour = contour;
            LevelId = levelId;
            HeightInMm = heightInMm;
        }
    }
}
