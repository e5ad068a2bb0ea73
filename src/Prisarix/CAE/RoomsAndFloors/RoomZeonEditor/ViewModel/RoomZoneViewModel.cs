/*
 * Read-only binding wrapper that forwards index, name and sizes from its RoomZoneModel and keeps
 * that model so commands can pass it back to the editor model.
 */
using Guard;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.ViewModel;

public sealed class RoomZoneViewModel
{
	public RoomZoneViewModel(RoomZoneModel roomZoneModel)
	{
		Ensure.That(roomZoneModel).IsNotNull();

		RoomZoneModel = roomZoneModel;
	}

	public RoomZoneModel RoomZoneModel { get; }
	
	public int Index => RoomZoneModel.Index;

	public string Name => RoomZoneModel.Name;

	public double Height => RoomZoneModel.Height;

	public double Width => RoomZoneModel.Width;
	
	public double Area => RoomZoneModel.Area;
}
