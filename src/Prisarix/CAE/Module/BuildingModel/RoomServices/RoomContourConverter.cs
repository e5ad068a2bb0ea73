using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

/// <summary>
/// Turns a room of the old kind (a structured-cabling room contour that held every application's room
/// fields) into a <see cref="RoomContour"/> in place: the drawing object keeps its id and takes the room
/// contour's type, the common fields are carried over, the room gets its applications' extensions, and
/// each registered application converter copies its own fields from the old room into its extension.
/// </summary>
[Component]
public sealed class RoomContourConverter : IRoomContourConverter
{
	private readonly IWoObjectFactory _woObjectFactory;
	private readonly IUgoTypes _ugoTypes;
	private readonly List<IAppSpecificFieldsConverter> _converters = new List<IAppSpecificFieldsConverter>();

	public RoomContourConverter(IWoObjectFactory woObjectFactory, IUgoTypes ugoTypes)
	{
		Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
		Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));

		_woObjectFactory = woObjectFactory;
		_ugoTypes = ugoTypes;
	}

	/// <summary>
	/// A room that already is a <see cref="RoomContour"/> is left as it is. When the object read back
	/// after the type change is not a room contour, nothing is copied.
	/// </summary>
	[Obsolete]
	public void Convert(AcadNode room)
	{
		Guard.ThrowIf.Argument.IsNull(room, nameof(room));
		if (room is RoomContour)
			return;

		_woObjectFactory.ChangeWoType(room.AcId, _ugoTypes.GetTypeId(typeof(RoomContour)));
		if (!(room.Net.ModelObjects.ReloadObject(room) is RoomContour newRoom))
			return;

		AcadObjectCloner.CopyFieldsWithReferences(room, newRoom);
		// The extensions are made for the new type only now; each converter picks the extension it
		// knows and skips the others.
		newRoom.AddExtensionsForObject();
		foreach (var extension in newRoom.ContentList.OfType<IAcadObject>().ToList())
		{
			foreach (var converter in _converters)
				converter.CopyFields(room, extension);
			extension.SaveMe();
		}
		newRoom.SaveMe();
	}

	/// <summary>
	/// Each converter is kept once, in the order registered.
	/// </summary>
	public void RegisterConverter(IAppSpecificFieldsConverter converter)
	{
		Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
		if (!_converters.Contains(converter))
			_converters.Add(converter);
	}
}
