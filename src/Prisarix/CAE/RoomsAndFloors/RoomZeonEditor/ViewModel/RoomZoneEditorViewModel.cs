/*
 * View model for the zone editor window, exposing the model's zone list, the show-on-plan flag and
 * three commands. Each command calls the model and then rebuilds RoomZones from
 * GetAcadCountourRects, replacing the whole list so one change notification refreshes the bound
 * view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Guard;
using Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;
using Prisarix.Platform.UI.Commands;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.ViewModel;

public sealed class RoomZoneEditorViewModel : INotifyPropertyChanged
{
	private readonly IRoomZoneEditorModel _roomZoneEditorModel;

	private List<RoomZoneViewModel> _roomZones;
	private bool _isVisible;

	public event PropertyChangedEventHandler? PropertyChanged;

	public UiCommand AddRectCommand { get; }

	public UiCommand RemoveRectCommand { get; }

	public UiCommand RenameRectCommand { get; }

	public RoomZoneEditorViewModel(IRoomZoneEditorModel roomZoneEditorModel)
	{
		Ensure.That(roomZoneEditorModel).IsNotNull();

		_roomZoneEditorModel = roomZoneEditorModel;

		AddRectCommand = new UiCommand(AddRect);
		RemoveRectCommand = new UiCommand(RemoveRect);
		RenameRectCommand = new UiCommand(RenameRect);

		// The list is filled once on construction so the view shows existing rectangles straight
		// away.
		UpdateRoomZones();
	}

	public bool ShowOnPlan
	{
		get => _roomZoneEditorModel.ShowOnPlan;
		set
		{
			// Writes straight through to the contour flag and the getter reads it back, so no
			// local copy is kept.
			_roomZoneEditorModel.ShowOnPlan = value;
			OnPropertyChanged();
		}
	}

	public List<RoomZoneViewModel> RoomZones
	{
		get => _roomZones;
		set
		{
			_roomZones = value;
			OnPropertyChanged();
		}
	}

	public bool IsVisible
	{
		get => _isVisible;
		set
		{
			_isVisible = value;
			OnPropertyChanged();
		}
	}

	private void AddRect(object? parameter)
	{
		// IsVisible is switched off while the model runs its interactive draw and back on once the
		// list is rebuilt.
		IsVisible = false;

		_roomZoneEditorModel.AddRect();
		UpdateRoomZones();

		IsVisible = true;
	}

	private void RemoveRect(object? parameter)
	{
		// Remove and rename expect the command parameter to be a RoomZoneViewModel, and any other
		// value fails the null check.
		var zone = parameter as RoomZoneViewModel;
		Ensure.That(zone).IsNotNull();

		_roomZoneEditorModel.RemoveRect(zone.RoomZoneModel);
		UpdateRoomZones();
	}

	private void RenameRect(object? parameter)
	{
		var zone = parameter as RoomZoneViewModel;
		Ensure.That(zone).IsNotNull();

		_roomZoneEditorModel.RenameRect(zone.RoomZoneModel);
		UpdateRoomZones();
	}
	
	private void UpdateRoomZones()
	{
		IEnumerable<RoomZoneViewModel> roomZoneViewModels = _roomZoneEditorModel.GetAcadCountourRects().Select(c => new RoomZoneViewModel(c));
		RoomZones = [.. roomZoneViewModels];
	}

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
