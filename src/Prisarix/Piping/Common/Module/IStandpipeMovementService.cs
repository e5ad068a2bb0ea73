/*
 * Declares stand pipe movement between floors. Floor items come from a net, or from the floor
 * below or above a contour. MoveStandPipes takes a source and a target floor item, together with
 * combine, transfer and deep-copy flags and a TransferMode.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Data;
using Prisarix.Piping.Common.Base;
using Prisarix.PipingDB;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Module
{
    public interface IStandPipeMovementService
    {
        List<FloorItem> GetFloorItems(IAcadNet net);

        FloorItem GetDownFloorItems(TbFloorContour floorContour);

        FloorItem GetUpFloorItems(TbFloorContour floorContour);

        void MoveStandPipes(FloorItem origFloor, FloorItem floor, bool isCombine, bool isTransfer, bool isCopyDeep, TransferMode mode);
    }
}
