using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Riser that can be labelled, copied and moved between floors together with its dependent
    /// objects.
    /// </summary>
    public interface IMovableStandPipe : ITubeSystem
    {

        string Label { get; set; }

        /// <summary>
        /// Pipe extent below the riser's reference level.
        /// </summary>
        double PipeHeightDown { get; set; }


        /// <summary>
        /// Pipe extent above the riser's reference level.
        /// </summary>
        double PipeHeightUp { get; set; }

        /// <summary>
        /// The flag chooses whether owner data is copied along with the riser geometry.
        /// </summary>
        IMovableStandPipe CreateCopy(bool copyOwnerData);

        /// <summary>
        /// Перемещает мастер объект из одной точки в другую. Все слейвы перемещаютя относительно мастера.
        /// </summary>
        /// <param name="origStandPipe">Начальный стояк</param>
        /// <param name="origMarkerPoint">Координаты начала маркера</param>
        /// <param name="markerPoint">Координаты конца маркера</param>
        /// <param name="isNew">Новый стояк. True - только слеживать перемещение, False - переместить стояк</param>
        void MoveStandPipe(IMovableStandPipe origStandPipe,
            Point3d origMarkerPoint, Point3d markerPoint, bool isNew);

        /// <summary>
        /// Binds the riser to the floor it belongs to, so floor-relative moves use that contour.
        /// </summary>
        void SetFloorContour(TbFloorContour floorContour);
    }
}
