using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.BuildingModel.RoomServices.RoomImport;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

/// <summary>
/// Numbers and lists the rooms of a net through a <see cref="BuildingModelRoomNumerator"/> made for that net,
/// and imports rooms through <see cref="ISpdsRoomImporter"/>.
/// </summary>
[Component]
public sealed class RoomNumeratorService : IRoomNumeratorService
{
    private readonly Func<IAcadNet, BuildingModelRoomNumerator> _numeratorFactory;
    private readonly Func<ISpdsRoomImporter> _spdsRoomImporterFactory;
    private readonly IAcadDBSetter _acadDBSetter;

    /// <param name="numeratorFactory">Makes a numerator for a net; it reads the net's floors and rooms when made.</param>
    /// <param name="spdsRoomImporterFactory">Resolved only when an import is asked for.</param>
    /// <param name="acadDBSetter">Gives the current paper.</param>
    public RoomNumeratorService(
        Func<IAcadNet, BuildingModelRoomNumerator> numeratorFactory,
        Func<ISpdsRoomImporter> spdsRoomImporterFactory,
        IAcadDBSetter acadDBSetter)
    {
        Guard.ThrowIf.Argument.IsNull(numeratorFactory);
        Guard.ThrowIf.Argument.IsNull(spdsRoomImporterFactory);
        Guard.ThrowIf.Argument.IsNull(acadDBSetter);

        _numeratorFactory = numeratorFactory;
        _spdsRoomImporterFactory = spdsRoomImporterFactory;
        _acadDBSetter = acadDBSetter;
    }

    public void LoadRoomsAndFloors(IAcadNet net) => _numeratorFactory(net).LoadRoomsAndFloors();

    public IEnumerable<BuildingWrp> GetBuildings(IAcadNet net) => _numeratorFactory(net).GetBuildings();

    public void NumberRooms(IAcadNet net) => _numeratorFactory(net).NumberRooms();

    public void NumberFloorRooms(AcadContour selectedContour, IAcadNet net) => _numeratorFactory(net).NumberFloorRooms(selectedContour);

    public void NumberManualFloorRooms(AcadContour selectedContour, IAcadNet net) => _numeratorFactory(net).NumberManualFloorRooms(selectedContour);

    public void SpdsRoomImport() => _spdsRoomImporterFactory().Import();

    /// <summary>
    /// True when the contour lies on the paper that is current now.
    /// </summary>
    public bool IsContourBelongsToCurPaper(IBuildingModelContour selectedContour) =>
        selectedContour.AcId.paperId == _acadDBSetter.GetCurrentPaperId();
}
