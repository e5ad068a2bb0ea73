using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using HelixToolkit.SharpDX.Core.Wpf;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.UI;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Platform;
using Prisarix.CAE.Db.Space;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// The arrangement of one cabinet the pane binds to; the host that implements
/// <see cref="IArrangementHost"/> talks to the rest of the editor.
/// </summary>
public sealed class ArrangementPane : INotifyPropertyChanged
{
	private readonly ProjectArrangements _arrangements;

	private readonly IArrangementDialogs _dialogs;

	private readonly PartEditing _editing;

	private readonly IArrangementHost _host;
	private ArrangementMode _mode;
	private ArrangedKey? _device;
	private int? _pickedStrip;
	private ArrangedKey? _pickedDevice;
	private ImmutableArray<int?> _sceneRows = ImmutableArray<int?>.Empty;
	private (int CabinetId, int Version)? _sceneOf;

	public ArrangementPane(ProjectArrangements arrangements, IArrangementDialogs dialogs,
	                       IArrangementHost host, Func<IGeometry3DViewerControl> createViewer)
	{
		Guard.ThrowIf.Argument.IsNull(arrangements);
		Guard.ThrowIf.Argument.IsNull(dialogs);
		Guard.ThrowIf.Argument.IsNull(host);
		_arrangements = arrangements;
		_dialogs      = dialogs;
		_editing      = new PartEditing(arrangements, dialogs);
		_host         = host;
		CreateViewer  = createViewer;

		AddRailCommand    = new RelayCommand(_ => AddStrip(kind => kind.Rails, _arrangements.AddRail),
		                                     _ => Arrangement is not null);
		AddDuctCommand    = new RelayCommand(_ => AddStrip(kind => kind.Ducts, _arrangements.AddDuct),
		                                     _ => Arrangement is not null);
		UnplaceCommand    = new RelayCommand(_ => Unplace(), _ => SelectedPart is { Device: not null, Part.Row: not null });
		RemoveCommand     = new RelayCommand(_ => RemoveSelected(), _ => SelectedPart?.RemoveQuestion is not null);
		PickCommand       = new RelayCommand(part => Pick(part as ArrangedPartView));
		PickInSceneCommand = new RelayCommand(ray => { if (ray is SceneRay r) PickInScene(r); }, ray => ray is SceneRay);
		MoveCommand       = new RelayCommand(move => { if (move is PartMove m) Move(m); }, move => move is PartMove);
		DropCommand       = new RelayCommand(drop => { if (drop is DeviceDrop d) Drop(d); }, drop => drop is DeviceDrop);
		NudgeCommand      = new RelayCommand(shift => { if (shift is PlateShift s) Nudge(s); },
		                                     shift => shift is PlateShift && SelectedPart?.Part.Row is not null);
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>The viewer a new view gets - the host owns the graphics of its kind.</summary>
	public Func<IGeometry3DViewerControl> CreateViewer { get; }

	/// <summary>The cabinet shown - null until one is shown.</summary>
	public CabinetArrangement? Arrangement { get; private set; }

	public string Placeholder => Arrangement is null
	                             ? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.КомпоновкаУШкафа)
	                             : string.Empty;

	/// <summary>The side on screen - switched by <see cref="Mode"/> and moved to the side of a picked device.</summary>
	public AsuPlacementSurface ShownSide { get; private set; }

	public ArrangedSurface? Surface => Arrangement?.On(ShownSide);

	/// <summary>The size the drawing is scaled to - falls back to the default plate without a surface.</summary>
	public PlateSize Plate => Surface?.Size ?? ArrangementRules.DefaultPlate;

	/// <summary>Whether the cabinet has a door side - true until a cabinet is shown.</summary>
	public bool HasDoor => Arrangement is null || Arrangement.Sides.Any(side => side.Side == AsuPlacementSurface.Door);

	public string MainSideTitle => SurfaceTexts.Title(Arrangement?.Main.Side ?? default);

	/// <summary>The hint for a cabinet without an enclosure - on the main side only while its plate has no size.</summary>
	public string EnclosureHint => Arrangement is { Cabinet: { Enclosure: null } c }
	                               && Surface is { } s
	                               && (ShownSide != AsuPlacementSurface.Main || c is not { PlateWidth: > 0, PlateHeight: > 0 })
	                               ? SurfaceTexts.WithoutEnclosure(s)
	                               : string.Empty;

	// The surface names are one function of the side - a button's wording is not assembled where it is drawn.
	public string UnplaceText       => SurfaceTexts.Unplace(ShownSide);
	public string AddRailToolTip    => SurfaceTexts.AddRail(ShownSide);
	public string AddDuctToolTip    => SurfaceTexts.AddDuct(ShownSide);

	/// <summary>Shown under the unplaced list when a shown cabinet has nothing left to place.</summary>
	public string UnplacedPlaceholder => Arrangement is not null && Unplaced.IsEmpty
	                                     ? LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.ВсёРазмещено)
	                                     : string.Empty;

	public ImmutableArray<ArrangedPartView> Parts { get; private set; } = ImmutableArray<ArrangedPartView>.Empty;

	public ImmutableArray<ArrangedPartView> Unplaced { get; private set; } = ImmutableArray<ArrangedPartView>.Empty;

	public ArrangedPartView? SelectedPart { get; private set; }

	/// <summary>
	/// Which view the pane shows - the plate, the door or the scene; switching to another side
	/// refreshes the host.
	/// </summary>
	public ArrangementMode Mode
	{
		get => _mode;
		set
		{
			if (_mode == value) return;
			_mode = value;
			if (SideOf(value) is { } side && side != ShownSide)
			{
				ShownSide = side;
				_host.Refresh();
			}
			ShowScene();
			Raise(nameof(Mode));
		}
	}

	/// <summary>The cabinet with its door open - built only in scene mode.</summary>
	public IDbGraphic? Scene { get; private set; }

	/// <summary>The indices of the scene entities that belong to the picked part.</summary>
	public ImmutableArray<int> PickedInScene { get; private set; } = ImmutableArray<int>.Empty;

	/// <summary>What the shell's own property panel shows of the selected part - null without a selection.</summary>
	public object? SelectedPartProperties => SelectedPart?.CreateProperties();

	public ICommand AddRailCommand { get; }

	public ICommand AddDuctCommand { get; }

	public ICommand UnplaceCommand { get; }

	public ICommand RemoveCommand { get; }

	/// <summary>Selects the part - and, through the host, the canvas object of the same device when there is one.</summary>
	public ICommand PickCommand { get; }

	/// <summary>Picks the part a ray through the scene meets.</summary>
	public ICommand PickInSceneCommand { get; }

	/// <summary>Moves a part to where it is left.</summary>
	public ICommand MoveCommand { get; }

	/// <summary>Places a dropped device where it is left.</summary>
	public ICommand DropCommand { get; }

	/// <summary>Shifts the selected part by one step.</summary>
	public ICommand NudgeCommand { get; }

	/// <summary>Shows the arrangement of the cabinet and selects the given device.</summary>
	public void Show(DbAsuCabinet? cabinet, ArrangedKey? device, bool cabinetRow)
	{
		// The picks are kept only while the same cabinet row stays shown.
		var arrangement = cabinet is null ? null : _arrangements.Of(cabinet);
		// Picks are cleared when the cabinet changes or the call is not for a cabinet row, so a
		// stale strip or device id from another cabinet is never looked up here.
		if (!cabinetRow || arrangement?.Cabinet.DbId != Arrangement?.Cabinet.DbId)
		{
			_pickedStrip  = null;
			_pickedDevice = null;
		}
		// A newly picked device switches the pane onto its side; the scene mode stays.
		var picked   = device ?? _pickedDevice;
		// Mode is changed through the field above, bypassing the setter and its host refresh, so
		// the old value is kept to raise Mode only when it really changed.
		var previous = _mode;
		// Only a device differing from the one already shown moves the side, so a refresh with the
		// same pick leaves a side the user switched to alone.
		if (picked != _device && picked is { } key
		    && arrangement?.Find(key)?.Side is { } side)
		{
			ShownSide = side;
			// Scene mode is kept as it is; otherwise the mode follows the side, the door side
			// giving door mode and any other the plate.
			_mode     = _mode == ArrangementMode.Scene ? _mode : ModeOf(side);
		}
		// A side the cabinet lacks falls back to the main one, and the door mode to the plate.
		if (arrangement is not null && arrangement.Sides.All(surface => surface.Side != ShownSide))
		{
			// This runs after the picked side is applied, so a pick on a side this cabinet lacks
			// still ends on the main side.
			ShownSide = arrangement.Main.Side;
			// Only door mode falls back to the plate; scene mode stays, as the scene has no side
			// of its own.
			_mode     = _mode == ArrangementMode.Door ? ArrangementMode.Plate : _mode;
		}
		_device      = picked;
		Arrangement  = arrangement;
		Parts        = arrangement is null ? ImmutableArray<ArrangedPartView>.Empty : PartsOf(arrangement, ShownSide);
		Unplaced     = arrangement is null ? ImmutableArray<ArrangedPartView>.Empty
		               : arrangement.Unplaced.Select(unplaced => ArrangedPartView.Of(
			                 unplaced, arrangement, _editing, ShownSide)).ToImmutableArray();
		// A picked device wins over a picked strip; a strip is matched only among placed parts
		// without a device, by its row id.
		var shown = picked is { } key2
		            ? Parts.Concat(Unplaced).FirstOrDefault(p => p.Device == key2)
		            : _pickedStrip is { } strip
			              ? Parts.FirstOrDefault(p => p.Device is null && p.Part.Row?.DbId == strip)
			              : null;
		SelectedPart = shown;
		Raise(nameof(Arrangement), nameof(Placeholder), nameof(ShownSide), nameof(Surface), nameof(Plate), nameof(HasDoor), nameof(MainSideTitle), nameof(EnclosureHint), nameof(UnplaceText), nameof(AddRailToolTip), nameof(AddDuctToolTip),
		      nameof(Parts), nameof(Unplaced), nameof(UnplacedPlaceholder), nameof(SelectedPart), nameof(SelectedPartProperties));
		// Raised after the other properties so bindings on Mode see the new side and parts.
		if (_mode != previous) Raise(nameof(Mode));
		// The scene is refreshed before the picked entities, since those are indices into the
		// scene's rows.
		ShowScene();
		ShowPicked();
	}

	/// <summary>Every part a side shows - the ducts, the rails and the devices mounted there.</summary>
	private ImmutableArray<ArrangedPartView> PartsOf(CabinetArrangement arrangement, AsuPlacementSurface side)
	{
		var surface = arrangement.On(side);
		return surface.Ducts.Select(duct => ArrangedPartView.Of(duct, _editing))
		              .Concat(surface.Rails.Select(rail => ArrangedPartView.Of(rail, _editing)))
		              .Concat(surface.Devices.Select(device => ArrangedPartView.Of(device, arrangement, _editing, side)))
		              .ToImmutableArray();
	}

	private void ShowScene()
	{
		// The scene is rebuilt in scene mode when the cabinet or its version has changed.
		(int, int)? key = Arrangement is not { } c ? null : (c.Cabinet.DbId, c.Version);
		// The key pairs cabinet id and version, so an edit that bumps the version rebuilds the
		// scene while a plain reselect reuses it; outside scene mode nothing is built and the key
		// is left as it was.
		if (_mode != ArrangementMode.Scene || key == _sceneOf) return;
		// The key is stored before building, so a null arrangement also records a null key and is
		// not cleared twice.
		_sceneOf = key;
		if (Arrangement is { } arrangement)
		{
			// The scene always shows the door open.
			var scene = ArrangementScene.WithDoorOpen(arrangement);
			var view  = new DbSpaceGraphics(scene.Entities);
			Scene           = view;
			// _sceneRows holds, per entity index of the view, the row id it came from, or null;
			// PickedEntities reads it by index.
			_sceneRows      = scene.RowsOf(view.GraphicView.Entities);
		}
		else
		{
			Scene      = null;
			_sceneRows = ImmutableArray<int?>.Empty;
		}
		// Recomputed here because the entity indices change with every rebuilt scene.
		PickedInScene = PickedEntities();
		Raise(nameof(Scene), nameof(PickedInScene));
	}

	private void ShowPicked()
	{
		// An unchanged set raises nothing.
		var lamps = PickedEntities();
		// SequenceEqual compares by element, so equal sets with a new array instance raise no
		// change.
		if (lamps.SequenceEqual(PickedInScene)) return;
		PickedInScene = lamps;
		Raise(nameof(PickedInScene));
	}

	private ImmutableArray<int> PickedEntities()
	{
		// With a device picked its row comes from the arrangement; an unplaced device has no row
		// and picks nothing. Without a device the picked strip id is used.
		if ((_device is not { } device
		     ? _pickedStrip
		     : Arrangement?.Find(device)?.Row?.DbId) is not { } row)
		{
			return ImmutableArray<int>.Empty;
		}
		var builder = ImmutableArray.CreateBuilder<int>();
		// An empty _sceneRows, outside scene mode, gives an empty result.
		for (var i = 0; i < _sceneRows.Length; i++)
		{
			if (_sceneRows[i] == row) builder.Add(i);
		}
		return builder.ToImmutable();
	}

	private void Pick(ArrangedPartView? part)
	{
		// A strip id is kept only for a part without a device, so a device pick clears any earlier
		// strip.
		_pickedStrip  = part is { Device: null } ? part.Part.Row?.DbId : null;
		_pickedDevice = part?.Device;
		// The host is told only the device; for a strip it gets null.
		_host.Pick(part?.Device);
	}

	/// <summary>Picks the part along the ray and shows the side it is on.</summary>
	private void PickInScene(SceneRay ray)
	{
		if (Arrangement is not { } arrangement
		    || ArrangementScene.PartAlong(arrangement, new Point3d(ray.From.X, ray.From.Y, ray.From.Z),
		                                  new Point3d(ray.Along.X, ray.Along.Y, ray.Along.Z))
			    is not { Row: { } row } part) return;
		// A row belongs to one side - the view on it is found on that side.
		if (PartsOf(arrangement, row.Surface).FirstOrDefault(view => view.Part == part) is not { } view) return;
		// The pane follows the side of the picked part.
		ShownSide = row.Surface;
		Pick(view);
	}

	private void AddStrip(Func<SurfaceKind, StripAccessory> accessoryOf, Func<CabinetSide, IDbObject, DbAsuCabinetPlacement> add)
	{
		if (Arrangement is null || _dialogs.PickStrip(accessoryOf(Arrangement.On(ShownSide).Kind)) is not { } catalog) return;
		// The new strip's row id becomes the pick, so the added rail or duct is selected after the
		// rebuild.
		AfterWrite(null, add(new CabinetSide(Arrangement.Cabinet, ShownSide), catalog).DbId);
	}

	// Takes the selected device off its surface and keeps it picked.
	private void Unplace()
	{
		// AfterWrite runs only when the host reports the unplace went through; the device stays
		// picked and is then found among the unplaced parts.
		if (SelectedPart is { Device: { } device, Part.Row: { } row } && _host.Attempt(() => _arrangements.Unplace(row)))
		{
			AfterWrite(device, null);
		}
	}

	private void RemoveSelected()
	{
		if (SelectedPart is not { RemoveQuestion: { } question, Part.Row: { } row } selected || !_dialogs.Confirm(question)) return;
		if (!_host.Attempt(() => _arrangements.Remove(row)))
		{
			_dialogs.ShowWarning(string.Format(LocalizationManagerExtension.GetLocalizedString(AsuProjectEditorLocalizationDictionary.НеУдалосьУдалить), selected.Title));
		}
		// The rebuild runs even after a failed remove, and the selection is cleared in either
		// case.
		AfterWrite(null, null);
	}

	/// <summary>Writes the part's new position and picks it again.</summary>
	private void Move(PartMove move)
	{
		// AnchorFor turns the dropped lower left corner into the anchor the part is stored by.
		var (left, bottom) = move.Part.Part.AnchorFor(move.Left, move.Bottom);
		move.Part.MoveTo(left, bottom);
		// StripOf keeps a moved rail or duct selected; for a device it gives null and the device
		// key is used instead.
		AfterWrite(move.Part.Device, StripOf(move.Part));
	}

	/// <summary>
	/// Places a device of the cabinet where it is dropped - a place the cabinet refuses changes nothing.
	/// </summary>
	private void Drop(DeviceDrop drop)
	{
		if (Arrangement is not { } arrangement
		    || Parts.Concat(Unplaced).FirstOrDefault(part => part.Device == drop.Device) is not { } part) return;
		// The drop point is the part's centre, so half the bounds is taken off to get its lower
		// left corner: centre 100, width 40 gives 80.
		var (left, bottom) = part.Part.AnchorFor(drop.CenterX - part.Bounds.Width / 2, drop.CenterY - part.Bounds.Height / 2);
		// A null result means the cabinet refused the place; then nothing is rebuilt and the pick
		// is left alone.
		if (_arrangements.Place(new CabinetSide(arrangement.Cabinet, ShownSide), drop.Device, left, bottom) is not null)
		{
			AfterWrite(drop.Device, null);
		}
	}

	/// <summary>
	/// Shifts the row of the selected part by the step and keeps the selection.
	/// </summary>
	private void Nudge(PlateShift shift)
	{
		if (SelectedPart is not { Part.Row: { } row } selected) return;
		_arrangements.Shift(row, shift.Dx, shift.Dy);
		AfterWrite(selected.Device, StripOf(selected));
	}

	/// <summary>Rebuilds the host after a write and picks the written part.</summary>
	private void AfterWrite(ArrangedKey? device, int? strip)
	{
		// Rebuild comes first so that the host's pick, and the Show it leads to, meet the written
		// state.
		_host.Rebuild();
		// The picks are set after the rebuild and before the host pick, so Show finds them when it
		// selects the part.
		_pickedStrip  = strip;
		_pickedDevice = device;
		_host.Pick(device);
	}

	private static int? StripOf(ArrangedPartView part) => part.Device is null ? part.Part.Row?.DbId : null;

	/// <summary>The scene has no side of its own.</summary>
	private AsuPlacementSurface? SideOf(ArrangementMode mode) => mode switch
	{
		ArrangementMode.Plate => Arrangement?.Main.Side ?? AsuPlacementSurface.Main,
		ArrangementMode.Door  => AsuPlacementSurface.Door,
		_                     => null,
	};

	private static ArrangementMode ModeOf(AsuPlacementSurface side) =>
		side == AsuPlacementSurface.Door ? ArrangementMode.Door : ArrangementMode.Plate;

	private void Raise(params string[] propertyNames)
	{
		foreach (var name in propertyNames) PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
	}
}
