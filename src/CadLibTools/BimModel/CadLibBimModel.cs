using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Utils;

namespace CadLibTools.BimModel;

/// <summary>
/// The model's floors, each mapped to a place in the BIM structure of a CAD library database, and
/// the links of the written objects to that structure.
/// </summary>
public sealed class CadLibBimModel : ICadLibBimModel
{
    private readonly ICwCadLibBIM _bim;

    /// <summary>
    /// Takes the floors of the model building; each starts mapped to nothing.
    /// </summary>
    public CadLibBimModel(IBuildingModelBuilding building, ICwCadLibBIM bim)
    {
        Guard.ThrowIf.Argument.IsNull(building, nameof(building));
        Guard.ThrowIf.Argument.IsNull(bim, nameof(bim));
        _bim = bim;

        foreach (var floor in building.Floors)
        {
            var contour = floor.FloorContour;
            // A floor contour listed twice keeps its first entry.
            if (contour != null && !Floors.ContainsKey(contour))
                Floors.Add(contour, new CadLibBimFloor(contour.ContourName));
        }
    }

    /// <summary>
    /// The model floors by their floor contour, in the order of the building.
    /// </summary>
    public Dictionary<IBuildingModelFloorContour, CadLibBimFloor> Floors { get; } = new Dictionary<IBuildingModelFloorContour, CadLibBimFloor>();

    public void SetObjectConnectionToBimModel(IBuildingModelObject modelObject, ICwCadLibObject cadLibObject)
    {
        Guard.ThrowIf.Argument.IsNull(modelObject, nameof(modelObject));
        Guard.ThrowIf.Argument.IsNull(cadLibObject, nameof(cadLibObject));

        // Objects on no floor, or on a floor of another building, get no links.
        var contour = modelObject.Floor;
        if (contour == null || !Floors.TryGetValue(contour, out var floor))
            return;

        // The floor and system are parts of a building, so nothing is linked without one.
        if (string.IsNullOrEmpty(floor.CadLibBuilding))
            return;

        if (!string.IsNullOrEmpty(floor.CadLibFloor))
            _bim.AddBimLinkToFloor(cadLibObject, floor.CadLibBuilding, floor.CadLibFloor);

        if (!string.IsNullOrEmpty(floor.CadLibSystem))
            _bim.AddBimLinkToSystem(cadLibObject, floor.CadLibBuilding, floor.CadLibSystem);
    }

    public void SetObjectCatalogToBimModel(ICwCadLibObject cadLibObject, string catalogName)
    {
        Guard.ThrowIf.Argument.IsNull(cadLibObject, nameof(cadLibObject));

        if (!string.IsNullOrEmpty(catalogName))
            _bim.AddBimLinkToCatalog(cadLibObject, catalogName);
    }

    public void SetObjectGridToBimModel(ICwCadLibObject cadLibObject, int gridId)
    {
        Guard.ThrowIf.Argument.IsNull(cadLibObject, nameof(cadLibObject));

        // -1 stands for no grid chosen.
        if (gridId >= 0)
            _bim.AddBimLinkToGrid(cadLibObject, gridId);
    }
}
