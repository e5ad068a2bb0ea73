/*
 * Tries to map a building's floors within a publish context, as a CAD task yielding a boolean,
 * with a settable silent mode.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.CadTaskClassic;
using Prisarix.CAE.Module.BuildingModel.IFaces;

namespace Prisarix.CAE.Evos.Interfaces;

internal interface IEvosFloorMappingService
{
    bool SilentMode { get; set; }
    CadTask<bool> TryMapFloors(IPublishContext publishContext, IBuildingModelBuilding building);
}
