using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices.RoomImport;

/// <summary>
/// Imports the drawing-standard (SPDS) rooms of the current paper as room contours of the building model.
/// </summary>
[Component]
public sealed class SpdsRoomImporter : ISpdsRoomImporter
{
	private readonly ISpdsRoomContourCreator _spdsRoomContourCreator;

	public SpdsRoomImporter(ISpdsRoomContourCreator spdsRoomContourCreator)
	{
		Guard.ThrowIf.Argument.IsNull(spdsRoomContourCreator, nameof(spdsRoomContourCreator));

		_spdsRoomContourCreator = spdsRoomContourCreator;
	}

	/// <inheritdoc />
	public void Import() => _spdsRoomContourCreator.CreateRoomsFromSpds();
}
