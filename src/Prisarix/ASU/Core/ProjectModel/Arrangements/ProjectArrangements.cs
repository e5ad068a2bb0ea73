namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Control arrangements of the project — the per-cabinet stage where element
/// devices lie on cabinet panels.
///
/// One place changes an arrangement: every command here rebuilds the current
/// arrangement, refuses what ArrangementRules does not allow, removes first
/// the placements the arrangement has orphaned and only then applies.
/// </summary>
public sealed class ProjectArrangements
{
	private readonly IProjectStore _store;
	private readonly ProjectTreeCache _tree;
	private readonly CabinetLayoutCache _layouts;

	internal ProjectArrangements(IProjectStore store, ProjectTreeCache tree, CabinetLayoutCache layouts)
	{
		Guard.ThrowIf.Argument.IsNull(store);
		Guard.ThrowIf.Argument.IsNull(tree);
		Guard.ThrowIf.Argument.IsNull(layouts);

		_store = store;
		_tree = tree;
		_layouts = layouts;
	}

	/// <summary>
	/// The arrangement of one cabinet, built from the current tree and its
	/// layouts; the standing rows of the controllers are read from the cached
	/// contents.
	/// </summary>
	public CabinetArrangement Of(DbAsuCabinet cabinet)
	{
		Guard.ThrowIf.Argument.IsNull(cabinet);

		ProjectTree tree = _tree.Current;
		CabinetLayout layout = _layouts.Of(tree);
		CabinetContents? contents = layout.Cabinets.FirstOrDefault(standing => standing.Cabinet.DbId == cabinet.DbId);

		return CabinetArrangement.Of(tree.FindCabinet(cabinet.DbId) ?? cabinet, tree.Version,
			StandingIn(contents, layout.Masks), tree.PlacementsIn(cabinet.DbId));
	}

	/// <summary>
	/// Counts for the specification: the enclosures of the element's cabinets
	/// (a cabinet with DbAsuCabinet.ExcludedFromSpecification has none) and the
	/// materials of the rails and ducts of their arrangements (a strip with
	/// DbAsuCabinetPlacement.ExcludedFromSpecification is left out).
	/// </summary>
	public ImmutableArray<DeviceCount> CountEnclosuresAndStrips(DbAsuSystemElement element)
	{
		Guard.ThrowIf.Argument.IsNull(element);

		ImmutableArray<IDbObject>.Builder records = ImmutableArray.CreateBuilder<IDbObject>();

		foreach (CabinetArrangement arrangement in _tree.Current.CabinetsOf(element.DbId).Select(Of))
		{
			if (arrangement.Cabinet is { ExcludedFromSpecification: false } cabinet && cabinet.Enclosure is not null)
				records.Add(cabinet.Enclosure);

			foreach (ArrangedSurface surface in arrangement.Sides)
			{
				AddMaterials(records, surface.Rails);
				AddMaterials(records, surface.Ducts);
			}
		}

		return DeviceCount.Of(records.ToImmutable());

		static void AddMaterials<TStrip>(ImmutableArray<IDbObject>.Builder records, ImmutableArray<TStrip> strips) where TStrip : ArrangedStrip
		{
			foreach (TStrip strip in strips)
				if (!strip.Placement.ExcludedFromSpecification && strip.Material is not null)
					records.Add(strip.Material);
		}
	}

	private static ImmutableArray<StandingDevice> StandingIn(CabinetContents? contents, MarkingMasks masks)
	{
		ImmutableArray<StandingDevice>.Builder builder = ImmutableArray.CreateBuilder<StandingDevice>();

		if (contents is null)
			return builder.ToImmutable();

		foreach (NodeController controller in contents.NodeControllers)
		{
			builder.Add(new StandingDevice(ArrangedKey.Of(controller.Node, controller.Unit), controller.Position, controller.Device));
			builder.AddRange(controller.Modules.Select(module => new StandingDevice(ArrangedKey.Of(module.Node, module.Unit), module.Position, module.Device)));
		}

		foreach (ProjectController controller in contents.Standing)
		{
			builder.Add(new StandingDevice(ArrangedKey.Of(controller.Row), controller.Row.Position, controller.Row.CatalogObject));
			builder.AddRange(controller.Modules.Select(module => new StandingDevice(ArrangedKey.Of(module.Row), module.Row.Position, module.Row.CatalogObject)));
		}

		builder.AddRange(contents.Mounted.Select(mounted => new StandingDevice(ArrangedKey.Of(mounted.Node, mounted.Unit), mounted.TagBy(masks), mounted.Device)));
		foreach (HeldAction held in contents.Actions)
			builder.Add(new StandingDevice(ArrangedKey.Of(held.Row), held.Action.Label, held.Action.Device?.Record));

		return builder.ToImmutable();
	}

	/// <summary>
	/// Replaces the enclosure of the cabinet (a DbOpsShell or DbScsShellDistr,
	/// or none). Without an enclosure the catalogue item (DbAsuCabinet.CatalogTable
	/// and DbAsuCabinet.CatalogId) is cleared; with one the plate size is reset.
	/// Orphaned placements are deleted first. Returns false when nothing changes
	/// or the enclosure is of another kind.
	/// </summary>
	public bool SetEnclosure(DbAsuCabinet cabinet, IDbObject? enclosure)
	{
		Guard.ThrowIf.Argument.IsNull(cabinet);

		if (enclosure is not (null or DbOpsShell or DbScsShellDistr))
			return false;
		// Refuse only a true no-op: the same enclosure, or none when the cabinet already points at
		// no catalogue item. Setting null again still goes through while CatalogTable/CatalogId
		// remain set, so those leftovers get cleared.
		if (cabinet.CatalogObject == enclosure && (enclosure is not null || !cabinet.RefersToCatalog()))
			return false;

		// Orphans are taken from the arrangement before the enclosure changes, so they are judged
		// against the layout they were placed in.
		RemoveOrphans(Of(cabinet));
		cabinet.CatalogObject = enclosure;

		if (enclosure is null)
		{
			cabinet.CatalogTable = string.Empty;
			cabinet.CatalogId = 0;
		}
		else
		{
			// A zero plate size means the cabinet no longer keeps its own plate dimensions once an
			// enclosure is chosen.
			cabinet.PlateWidth = 0;
			cabinet.PlateHeight = 0;
		}

		_store.Save(cabinet);
		return true;
	}

	/// <summary>
	/// Changes the numbering of the unit rows of a rack and renumbers the strips
	/// on its main side. Returns false when nothing changes or the cabinet is
	/// no rack.
	/// </summary>
	public bool SetUnitNumbering(DbAsuCabinet cabinet, AsuUnitNumbering numbering)
	{
		Guard.ThrowIf.Argument.IsNull(cabinet);

		if (!cabinet.IsRack || cabinet.UnitNumbering == numbering)
			return false;

		CabinetArrangement arrangement = Of(cabinet);
		RemoveOrphans(arrangement);

		ArrangedSurface surface = arrangement.Main;
		foreach (ArrangedStrip strip in surface.Rails.Concat<ArrangedStrip>(surface.Ducts))
		{
			// Only strips whose rack unit comes out different are saved; a null place leaves the
			// strip as it is.
			if (surface.Kind.Renumbered(strip) is { } place)
			{
				strip.Placement.RackUnit = place.RackUnit;
				_store.Save(strip.Placement);
			}
		}

		// The numbering is written after the strips are renumbered, so Renumbered still sees the
		// old numbering on the arrangement built above.
		cabinet.UnitNumbering = numbering;
		_store.Save(cabinet);
		return true;
	}

	/// <summary>Changes the plate size of the cabinet; false when a length is out of bounds.</summary>
	public bool SetPlateSize(DbAsuCabinet cabinet, double width, double height)
	{
		Guard.ThrowIf.Argument.IsNull(cabinet);

		if (!ArrangementRules.IsLength(width) || !ArrangementRules.IsLength(height))
			return false;

		RemoveOrphans(Of(cabinet));

		cabinet.PlateWidth = width;
		cabinet.PlateHeight = height;
		_store.Save(cabinet);
		return true;
	}

	/// <summary>Lays a rail of the given catalogue item on a side, as long as the side is wide.</summary>
	public DbAsuCabinetPlacement? AddRail(CabinetSide side, IDbObject rail)
	{
		Guard.ThrowIf.Argument.IsNull(rail);
		return AddStrip(side, rail, AsuPlacementKind.Rail);
	}

	/// <summary>Lays a cable duct of the given catalogue item on a side, as long as the side is wide.</summary>
	public DbAsuCabinetPlacement? AddDuct(CabinetSide side, IDbObject duct)
	{
		Guard.ThrowIf.Argument.IsNull(duct);
		return AddStrip(side, duct, AsuPlacementKind.Duct);
	}

	/// <summary>
	/// Places a device of the cabinet on a side at x/y.
	/// Returns null when a coordinate is out of bounds, the device is not in the
	/// cabinet or no rail takes it where the side holds no loose devices.
	/// </summary>
	public DbAsuCabinetPlacement? Place(CabinetSide side, ArrangedKey device, double x, double y)
	{
		if (!ArrangementRules.IsCoordinate(x) || !ArrangementRules.IsCoordinate(y))
			return null;

		DbAsuCabinet cabinet = side.Cabinet;
		CabinetArrangement arrangement = Of(cabinet);
		ArrangedDevice? arranged = arrangement.Find(device);

		if (arranged is null)
			return null;

		ArrangedSurface surface = arrangement.On(side.Side);
		// The rail is looked up before anything is deleted, so a refused placement leaves the
		// cabinet untouched, orphans included.
		ArrangedRail? rail = surface.RailFor(arranged.Size, x, y);

		if (rail is null && !surface.Kind.HoldsLooseDevices)
			return null;

		RemoveOrphans(arrangement);

		// A device that is already placed is moved, not placed twice.
		if (arranged.Row is { } described)
		{
			Rack(described);
			_store.Save(described);

			return described;
		}

		ProjectTree tree = _tree.Current;
		// Sort orders come from every placement in the cabinet, so a new row follows all existing
		// rows whatever their kind.
		int sortOrder = SortOrders.Next(tree.PlacementsIn(cabinet.DbId).Select(row => row.SortOrder));

		return _store.Add<DbAsuCabinetPlacement>(row =>
		{
			row.Cabinet = cabinet;
			row.Kind = AsuPlacementKind.Device;
			// A zero id means that part of the key is absent, and the reference stays null instead
			// of being looked up.
			row.Device = device.DeviceId == 0 ? null : tree.DevicesIn(cabinet.DbId).FirstOrDefault(standing => standing.DbId == device.DeviceId);
			row.Node = device.NodeId == 0 ? null : tree.NodesInOrder.FirstOrDefault(node => node.DbId == device.NodeId);
			row.UnitId = device.UnitId;
			row.Action = device.ActionId == 0 ? null : tree.SignalActions.FirstOrDefault(action => action.DbId == device.ActionId);
			row.SortOrder = sortOrder;

			Rack(row);
		});

		// Shared by both the move and the new-row paths, so a moved device and a new one end up in
		// the same place for equal input.
		void Rack(DbAsuCabinetPlacement row)
		{
			if (row.Surface != surface.Side)       // The depth belongs to the old surface.
				row.DepthShift = 0;

			row.Surface = surface.Side;
			// On a rail, X is kept relative to the rail's left edge and Y is 0, so the device
			// moves with the rail. Without a rail both are absolute side coordinates; for example,
			// x = 350 on a rail whose left edge is 100 stores X = 50.
			row.RailId = rail?.Placement.DbId ?? 0;
			row.X = rail is null ? x : x - rail.Bounds.Left;
			row.Y = rail is null ? y : 0;
		}
	}

	/// <summary>Moves a rail or a duct; false when either coordinate is out of bounds.</summary>
	public bool Move(DbAsuCabinetPlacement strip, double x, double y)
	{
		Guard.ThrowIf.Argument.IsNull(strip);

		return ArrangementRules.IsCoordinate(x) && ArrangementRules.IsCoordinate(y)
			&& PutStrip(strip, (surface, part) => surface.Kind.Settle(surface, part, x, y));
	}

	/// <summary>Moves a strip of a rack to the unit it starts with.</summary>
	public bool SetUnit(DbAsuCabinetPlacement strip, int first)
	{
		Guard.ThrowIf.Argument.IsNull(strip);

		return PutStrip(strip, (surface, part) => surface.Kind.AtUnit(surface, part, first));
	}

	/// <summary>Includes a strip in the specification or excludes it.</summary>
	public void SetInSpecification(DbAsuCabinetPlacement strip, bool included)
	{
		Guard.ThrowIf.Argument.IsNull(strip);

		SpecificationFlags.SetInSpecification(_store, strip, included);
	}

	/// <summary>Replaces what a rail or a duct is made of with a catalogue item the strip's accessory fits.</summary>
	public bool SetMaterial(DbAsuCabinetPlacement strip, IDbObject material)
	{
		Guard.ThrowIf.Argument.IsNull(strip);
		Guard.ThrowIf.Argument.IsNull(material);

		return PutStrip(strip,
			(surface, part) => part.IsOf(material) || !part.Accessory.Fits(material) ? null : surface.Kind.WithMaterial(surface, part, material),
			row => row.CatalogObject = material);
	}

	/// <summary>Moves a placement by the difference: a device freely or along its rail, a strip along its own surface.</summary>
	public bool Shift(DbAsuCabinetPlacement row, double dx, double dy)
	{
		Guard.ThrowIf.Argument.IsNull(row);

		// Strips go through their surface kind, which decides how a step is taken, for example by
		// rack units.
		if (IsStrip(row))
			return PutStrip(row, (surface, part) => surface.Kind.Step(surface, part, dx, dy));

		// A device on a rail moves only along it.
		bool alongRail = row.Kind == AsuPlacementKind.Device && row.RailId != 0;
		double x = row.X + dx;
		// For a device on a rail, dy is dropped, so a shift across the rail still succeeds and
		// moves only along it.
		double y = alongRail ? row.Y : row.Y + dy;
		
		if (!ArrangementRules.IsCoordinate(x) || !ArrangementRules.IsCoordinate(y))
			return false;

		RemoveOrphansOf(row);
		row.X = x;
		row.Y = y;
		_store.Save(row);
		return true;
	}

	/// <summary>Sets the depth shift of a device; false when the row is not a device or the shift is out of bounds.</summary>
	public bool SetDepthShift(DbAsuCabinetPlacement device, double shift)
	{
		Guard.ThrowIf.Argument.IsNull(device);

		if (device.Kind != AsuPlacementKind.Device || !ArrangementRules.IsCoordinate(shift))
			return false;

		RemoveOrphansOf(device);

		device.DepthShift = shift;
		_store.Save(device);
		return true;
	}

	/// <summary>Resizes a rail or a duct within ArrangementRules.IsLength; false when the strip cannot take it.</summary>
	public bool SetLength(DbAsuCabinetPlacement strip, double length)
	{
		Guard.ThrowIf.Argument.IsNull(strip);

		if (!IsStrip(strip) || !ArrangementRules.IsLength(length) || !Resizes(strip))
			return false;

		RemoveOrphansOf(strip);

		strip.Length = length;
		_store.Save(strip);
		return true;
	}

	/// <summary>
	/// Changes which direction a strip lies along; false when nothing changes,
	/// a rail carrying devices would turn vertical or the strip cannot resize.
	/// </summary>
	public bool SetVertical(DbAsuCabinetPlacement strip, bool vertical)
	{
		Guard.ThrowIf.Argument.IsNull(strip);

		// Only turning vertical is blocked for a rail that carries devices; turning horizontal is
		// always allowed.
		if (!IsStrip(strip) || strip.Vertical == vertical || vertical && CarriesDevices(strip) || !Resizes(strip))
			return false;

		RemoveOrphansOf(strip);

		strip.Vertical = vertical;
		_store.Save(strip);
		return true;
	}

	/// <summary>
	/// Puts a device aside: the placement is deleted. False when the row is not
	/// a device (a strip is taken off with Remove) or nothing is deleted.
	/// </summary>
	public bool Unplace(DbAsuCabinetPlacement device)
	{
		Guard.ThrowIf.Argument.IsNull(device);

		if (device.Kind != AsuPlacementKind.Device)
			return false;

		RemoveOrphansOf(device);
		return _store.Remove(device);
	}

	/// <summary>
	/// Takes a rail or a duct and what depends on it off the cabinet;
	/// false when the row is not a strip or nothing is deleted.
	/// </summary>
	public bool Remove(DbAsuCabinetPlacement strip)
	{
		Guard.ThrowIf.Argument.IsNull(strip);

		if (!IsStrip(strip))
			return false;

		RemoveOrphansOf(strip);
		// The cascade also deletes what depends on the strip, such as devices racked on a rail,
		// which a plain remove would leave behind.
		return ProjectCascade.Of(_store).Remove(strip).Run();
	}

	private DbAsuCabinetPlacement? AddStrip(CabinetSide side, IDbObject accessory, AsuPlacementKind kind)
	{
		DbAsuCabinet cabinet = side.Cabinet;
		CabinetArrangement arrangement = Of(cabinet);
		RemoveOrphans(arrangement);

		ArrangedSurface surface = arrangement.On(side.Side);
		StripPlace place = surface.Kind.NewStrip(surface);
		int sortOrder = SortOrders.Next(_tree.Current.PlacementsIn(cabinet.DbId).Select(row => row.SortOrder));

		return _store.Add<DbAsuCabinetPlacement>(row =>
		{
			row.Cabinet = cabinet;
			row.Kind = kind;
			row.Surface = surface.Side;
			row.CatalogObject = accessory;
			row.X = place.X;
			row.Y = place.Y;
			row.RackUnit = place.RackUnit;
			// A new strip spans the full width of its surface.
			row.Length = surface.Size.Width;
			row.SortOrder = sortOrder;
		});
	}

	/// <summary>Finds a strip in the cabinet, places it anew, and applies.</summary>
	private bool PutStrip(DbAsuCabinetPlacement row, Func<ArrangedSurface, ArrangedStrip, StripPlace?> placeOn, Action<DbAsuCabinetPlacement>? change = null)
	{
		if (!IsStrip(row) || row.Cabinet is null)
			return false;

		CabinetArrangement arrangement = Of(row.Cabinet);
		ArrangedSurface surface = arrangement.On(row.Surface);
		ArrangedStrip? strip = surface.Rails.Concat<ArrangedStrip>(surface.Ducts).FirstOrDefault(part => part.Placement.DbId == row.DbId);

		// Any refusal, whether the strip is not found, the surface kind gives no place, or the
		// place lies out of bounds, returns before orphans are removed, so nothing is written.
		if (strip is null || placeOn(surface, strip) is not { X: var x, Y: var y } place || !ArrangementRules.IsCoordinate(x) || !ArrangementRules.IsCoordinate(y))
			return false;

		RemoveOrphans(arrangement);

		row.X = place.X;
		row.Y = place.Y;
		// RackUnit is copied along with X and Y, so moving a rack strip keeps its unit in step
		// with its position.
		row.RackUnit = place.RackUnit;
		// The extra change runs after the position is set and before the single save, so both land
		// in one write.
		change?.Invoke(row);

		_store.Save(row);
		return true;
	}

	private static bool IsStrip(DbAsuCabinetPlacement row) => row.Kind is AsuPlacementKind.Rail or AsuPlacementKind.Duct;

	/// <summary>
	/// A strip without a cabinet counts as resizable, because there is no surface to ask.
	/// </summary>
	private bool Resizes(DbAsuCabinetPlacement strip) => strip.Cabinet is null || Of(strip.Cabinet).On(strip.Surface).Kind.StripsResize;

	/// <summary>
	/// Without a cabinet a strip is treated as carrying no devices.
	/// </summary>
	private bool CarriesDevices(DbAsuCabinetPlacement strip) => strip.Cabinet is not null
		&& Of(strip.Cabinet).On(strip.Surface).Rails.Any(rail => rail.Placement.DbId == strip.DbId && !rail.Devices.IsEmpty);

	private void RemoveOrphansOf(DbAsuCabinetPlacement row)
	{
		if (row.Cabinet is not null)
			RemoveOrphans(Of(row.Cabinet));
	}

	private void RemoveOrphans(CabinetArrangement arrangement)
	{
		// Deletion failures are ignored here; the command still goes on to apply its own change.
		foreach (DbAsuCabinetPlacement orphan in arrangement.Orphans)
			_store.Remove(orphan);
	}
}
