using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

using static Prisarix.ASU.ProjectEditor.Arrangement.SurfaceTexts;
using static Prisarix.Guard.ThrowIf.Argument;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Свойства размещённого устройства для панели свойств: позиция, прибор, место
/// и отметки по осям. Изменение отметок переносит устройство в установке.
/// </summary>
public sealed class PlacedDeviceProperties
{
	/// <summary>
	/// Устройство и установка шкафа, в которой оно стоит.
	/// </summary>
	private readonly ArrangedDevice _device;
	private readonly CabinetArrangement _arrangement;

	/// <summary>
	/// Правка установки и диалоги.
	/// </summary>
	private readonly PartEditing _editing;

	/// <summary>
	/// Сторона, на которую ставится ещё не размещённое устройство.
	/// </summary>
	private readonly AsuPlacementSurface _inSight;

	/// <summary>
	/// Свойства устройства <paramref name="device"/> в установке <paramref name="arrangement"/>.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="device"/>, <paramref name="arrangement"/> или <paramref name="editing"/> — null.</exception>
	public PlacedDeviceProperties(
		ArrangedDevice device,
		CabinetArrangement arrangement,
		PartEditing editing,
		AsuPlacementSurface inSight)
	{
		IsNull(device, nameof(device));
		IsNull(arrangement, nameof(arrangement));
		IsNull(editing, nameof(editing));

		_device = device;
		_arrangement = arrangement;
		_editing = editing;
		_inSight = inSight;
	}

	[PropertyOrder(0)]
	[Property(Text = PlatformLocalizationDictionary.Позиция, ReadOnly = true)]
	public string Position => _device.Position;

	[PropertyOrder(1)]
	[Property(Text = AsuDbLocalizationDictionary.Прибор, ReadOnly = true)]
	public string Device =>
		_device.Device?.DbName ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString();

	[PropertyOrder(2)]
	[Property(Text = AsuProjectEditorLocalizationDictionary.МестоЧасти, ReadOnly = true)]
	public string Place =>
		_device.Side is not { } side
			? AsuProjectEditorLocalizationDictionary.НеРазмещено.GetLocalizedString()
			: _device.Rail is not { } rail
				? side.OnSide()
				: side.OnRail(_arrangement.On(side).Rails.IndexOf(rail) + 1);

	[PropertyOrder(3)]
	[Property(Text = AsuDbLocalizationDictionary.ПоКолонне)]
	public double X
	{
		get => ShownMillimetres.Of(_device.Row?.X ?? 0);
		set
		{
			// Skipping when the shown value already matches avoids a needless shift; an unplaced
			// device still goes through, because its X of 0 is only a default shown in place of a
			// real position.
			if (_device.IsPlaced && ShownMillimetres.Same(value, X))
				return;

			// Размещённое сдвигают по схеме, неразмещённое ставят на сторону.
			if (_device.Row is { } row)
				_editing.Arrangements.Shift(row, value - row.X, 0);
			else
				Put(value, Z);
		}
	}

	[PropertyOrder(4)]
	[Property(Text = AsuDbLocalizationDictionary.ПоШкафу)]
	public double Y
	{
		// Depth is shown negated from FromFace, and the setter negates it back before ShiftFor, so
		// the two signs must stay paired.
		get => _device.IsPlaced ? ShownMillimetres.Of(-_device.FromFace) : 0;
		set
		{
			// Depth can change only for a device that has a row; on an unplaced device the value
			// is silently ignored.
			if (_device.Row is { } row && !ShownMillimetres.Same(value, Y))
				_editing.Arrangements.SetDepthShift(row, _device.ShiftFor(-value));
		}
	}

	[PropertyOrder(5)]
	[Property(Text = AsuDbLocalizationDictionary.ПоВысоте)]
	public double Z
	{
		// Z is the middle of the device, not its bottom: a device with bottom 200 and height 50
		// shows 225, and Put takes this middle too.
		get => _device.IsPlaced ? ShownMillimetres.Of(_device.Bounds.Bottom + _device.Size.Height / 2) : 0;
		set
		{
			// An unplaced device is always placed, even when the value equals the shown 0.
			if (!_device.IsPlaced || !ShownMillimetres.Same(value, Z))
				Put(_device.Bounds.Left, value);
		}
	}

	private void Put(double left, double middle)
	{
		// An unplaced device goes onto the side given at construction.
		var side = _device.Side ?? _inSight;
		var fit = _editing.Arrangements.Place(new CabinetSide(_arrangement.Cabinet, side), _device.Key, left, middle);
		// A warning appears only when no fit was found and the side holds no loose devices; on
		// other sides a null fit passes silently.
		if (fit is null && !_arrangement.On(side).Kind.HoldsLooseDevices)
			_editing.Dialogs.ShowWarning(AsuProjectEditorLocalizationDictionary.УстройствоТолькоНаРейку.GetLocalizedString());
	}
}
