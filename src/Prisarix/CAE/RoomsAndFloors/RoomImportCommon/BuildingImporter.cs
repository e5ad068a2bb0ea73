/*
 * Base importer that gets a model from the subclass through GetModel and turns it into building
 * views through BuildingFromModelFactory; a null model yields an empty list.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon;

public abstract class BuildingImporter : Interfaces.IBuildingImporter
{
    protected abstract Data.Model GetModel();

    public IReadOnlyList<Interfaces.IBuildingView> GetBuildings()
    {
        var model = GetModel();
        if (model != null)
            return new BuildingFromModelFactory(model).GetBuildings();

        IReadOnlyList<Interfaces.IBuildingView> spaces = new List<Interfaces.IBuildingView>();
        return spaces;
    }
}
