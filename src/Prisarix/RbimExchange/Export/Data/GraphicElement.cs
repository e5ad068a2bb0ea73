using System.Collections.Generic;
using Prisarix.Geometry.Objects;
using Prisarix.Guard;

namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Описание графического элемента. Включенные в него графические объекты могут быть привязаны к разным уровням
    /// </summary>
    public sealed class GraphicElement
    {
        /// <summary>
        /// Not checked for uniqueness here; only null is rejected.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Тип графического элемента
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Уникальный индетификатор уровня, к которому привязан графический элемент
        /// </summary>
        public string LevelId { get; }

        /// <summary>
        /// Коллекция уникальных идентификаторов фигур графического элемента
        /// </summary>
        public IReadOnlyList<int> GraphicIds { get; }

        /// <summary>
        /// Точка установки элемента
        /// </summary>
        public Point3D InstallationPoint { get; }

        /// <summary>
        /// Данные вращения графического элемента
        /// </summary>
        public RotationData RotationData { get; }

        /// <summary>
        /// The installation point and rotation data are not checked for null and are stored as
        /// given.
        /// </summary>
        public GraphicElement(string id, string type, string levelId, IReadOnlyList<int> graphicIds, Point3D installationPoint, RotationData rotationData)
        {
            // Id, type and level id may be empty but not null; the graphic id list may be empty.
            ThrowIf.Argument.IsNull(graphicIds, nameof(graphicIds));
            ThrowIf.Argument.IsNull(id, nameof(id));
            ThrowIf.Argument.IsNull(type, nameof(type));
            ThrowIf.Argument.IsNull(levelId, nameof(levelId));
            Id = id;
            Type = type;
            LevelId = levelId;
            GraphicIds = graphicIds;
            InstallationPoint = installationPoint;
            RotationData = rotationData;
        }
    }
}
