/*
 * Writes a storey's Id into a floor contour's binding as its EvosLevelId, then saves the floor.
 */
namespace Prisarix.CAE.RoomsAndFloors.EvosRoomImport;

using Prisarix.Acad.BuildingModel;
using RoomImportCommon.Interfaces;
using Guard;
using static Guard.ThrowIf;
using Interfaces;
using Prisarix.Utils;

[Component]
public sealed class EvosBindingLevelIdUpdater : IEvosBindingLevelIdUpdater
{
    public void SetLevelId(IBuildingModelFloorContour floor, IBuildingStoreyView storey)
    {
        Argument.IsNull(floor);
        Argument.IsNull(storey);

        var binding = floor.EvosBinding;

        // A floor without a binding returns here, so nothing is changed or saved.
        if (binding is null)
            return;

        binding.EvosLevelId = storey.Id;
    
        floor.SaveMe();
    }
}
