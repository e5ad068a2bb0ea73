using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.Markers;
using Prisarix.Studio.Tree;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>Отметка этажа</summary>
    public interface IFloorMarker : IAcadNode, ISchemaObject
    {
        /// <summary>
        /// Является ли маркер главным.
        /// </summary>
        bool IsMainFloorMarker { get; }

        /// <summary>
        /// Метка маркера, отображаемая рядомс маркером
        /// </summary>
        string MarkerLabel { get; }

        /// <summary>Нулевой уровень этажа</summary>
        double ZeroLevel { get; set; }

        /// <summary>Идентификатор контура локальной системы координат, связанные с данным маркером</summary>
        GlobalId LocalCoordinateSystemContourId { get; }

        /// <summary>
        /// Локальная система координат, связанная с данным маркером
        /// </summary>
        ILocalCoordinateSystemContour LocalCoordinateSystemContour { get; set; }
    }
}
