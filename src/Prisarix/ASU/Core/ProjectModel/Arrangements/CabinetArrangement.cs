using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Расстановка оборудования щита — проекция канонической модели
/// <see cref="CabinetContents"/> на плату.
/// </summary>
/// <remarks>
/// Расстановку не сериализуют: она выводится из <see cref="CabinetContents"/> и строк размещения.
/// </remarks>
public sealed class CabinetArrangement {
	private CabinetArrangement(
		DbAsuCabinet cabinet,
		Int32 version,
		PlateSize plate,
		ImmutableArray<ArrangedRail> rails,
		ImmutableArray<ArrangedDuct> ducts,
		ImmutableArray<ArrangedDevice> devices,
		ImmutableArray<DbAsuCabinetPlacement> orphans
	) {
		this.Cabinet = cabinet;
		this.Version = version;
		this.Plate = plate;
		this.Rails = rails;
		this.Ducts = ducts;
		this.Devices = devices;
		// Unplaced is taken from the same devices array, so it keeps their order and holds the
		// same instances.
		this.Unplaced = [.. devices.Where(device => !device.IsPlaced)];
		this.Orphans = orphans;
	}

	/// <summary>Расставляемый шкаф.</summary>
	public DbAsuCabinet Cabinet { get; }

	/// <summary>Версия расстановки по шкафу.</summary>
	public Int32 Version { get; }

	/// <summary>Схематизированная плата.</summary>
	public PlateSize Plate { get; }

	/// <summary>Монтажные рейки.</summary>
	public ImmutableArray<ArrangedRail> Rails { get; }

	/// <summary>Кабельные каналы.</summary>
	public ImmutableArray<ArrangedDuct> Ducts { get; }

	/// <summary>Всё расставляемое оборудование щита.</summary>
	public ImmutableArray<ArrangedDevice> Devices { get; }

	/// <summary>Оборудование без положения на плате.</summary>
	public ImmutableArray<ArrangedDevice> Unplaced { get; }

	/// <summary>Строки размещения, не нашедшие своей части в расстановке.</summary>
	public ImmutableArray<DbAsuCabinetPlacement> Orphans { get; }

	/// <summary>Оборудование с таким ключом среди расставляемого.</summary>
	public ArrangedDevice? Find(ArrangedKey key) =>
		Devices.FirstOrDefault(device => device.Key == key);

	/// <summary>
	/// Посадка детали на плату щита.
	/// </summary>
	/// <param name="part">Выбранная деталь.</param>
	/// <param name="left">Положение по X: левая кромка.</param>
	/// <param name="bottom">Положение по Y: нижняя кромка.</param>
	/// <param name="reach">Расстояние посадки; отрицательное приводится к нулю.</param>
	public PartLanding Land(ArrangedPart part, Double left, Double bottom, Double reach) {
		Guard.ThrowIf.Argument.IsNull(part);

		// A negative reach is clamped to zero here, so part.Land never sees a value below zero.
		return part.Land(this, left, bottom, Math.Max(reach, 0));
	}

	internal PlateRect Whole => new(0, 0, this.Plate.Width, this.Plate.Height);

	/// <summary>Ближайшая к <paramref name="middle"/> рейка, принимающая деталь размера <paramref name="size"/>.</summary>
	internal ArrangedRail? RailFor(PartSize size, Double left, Double middle) =>
		this.Rails
			.Where(rail => rail.Takes(size, left, middle))
			.OrderBy(rail => rail.DistanceTo(middle))
			.FirstOrDefault();

	internal static CabinetArrangement Of(DbAsuCabinet cabinet, Int32 version, CabinetContents? contents, ImmutableArray<DbAsuCabinetPlacement> rows) {
		Guard.ThrowIf.Argument.IsNull(cabinet);

		var plate = PlateOf(cabinet);

		// Rails are sorted top to bottom, then left to right, and Rails keeps this order.
		var rails = rows
			.Where(row => row.Kind == AsuPlacementKind.Rail)
			.Select(row => new ArrangedRail(row))
			.OrderByDescending(rail => rail.Bounds.Top)
			.ThenBy(rail => rail.Bounds.Left)
			.ToImmutableArray();
		var ducts = rows
			.Where(row => row.Kind == AsuPlacementKind.Duct)
			.Select(row => new ArrangedDuct(row))
			.ToImmutableArray();

		// Only horizontal rails can carry devices. TryAdd keeps the first rail when two rows share
		// a DbId.
		var railOf = new Dictionary<Int32, ArrangedRail>();
		foreach (var rail in rails.Where(rail => !rail.IsVertical)) {
			railOf.TryAdd(rail.Placement.DbId, rail);
		}
		// Своё положение отдаётся только тому, кто числится на щите.
		var standing = StandingIn(contents);
		var standingFor = standing.Select(device => device.Key).ToHashSet();
		var rowOf = new Dictionary<ArrangedKey, DbAsuCabinetPlacement>();
		// Device rows that point to an unknown or vertical rail are dropped here, so they end up
		// in Orphans. RailId 0 means the row is not tied to a rail.
		foreach (var row in rows.Where(row => row.Kind == AsuPlacementKind.Device && (row.RailId == 0 || railOf.ContainsKey(row.RailId)))) {
			var key = ArrangedKey.Of(row);
			// A row whose key matches no device in the contents is skipped. For duplicate keys
			// only the first row is kept.
			if (standingFor.Contains(key)) {
				rowOf.TryAdd(key, row);
			}
		}

		var devices = standing
			.Select(device => {
				var row = rowOf.GetValueOrDefault(device.Key);
				// The indexer cannot fail here, because rowOf only holds rows with RailId 0 or
				// with a key present in railOf.
				var rail = row is not null && row.RailId != 0 ? railOf[row.RailId] : null;

				return new ArrangedDevice(device.Key, device.Position, device.Device, row, rail);
			})
			.ToImmutableArray();

		foreach (var rail in rails) {
			// Rail.Devices must be filled after every ArrangedDevice exists. Devices on a rail are
			// ordered by their left edge.
			rail.Devices = [.. devices.Where(device => device.Rail == rail).OrderBy(device => device.Bounds.Left)];
		}

		// A row counts as used only if it became a rail, a duct or a matched device row. Every
		// other row, of any kind, is an orphan.
		var used = rails.Select(rail => rail.Placement)
			.Concat(ducts.Select(duct => duct.Placement))
			.Concat(rowOf.Values)
			.Select(row => row.DbId)
			.ToHashSet();

		var orphans = rows.Where(row => !used.Contains(row.DbId)).ToImmutableArray();

		// Marking runs last, once all bounds are known; it sets flags on the parts themselves.
		Mark(plate, rails, ducts, devices);

		return new CabinetArrangement(cabinet, version, plate, rails, ducts, devices, orphans);
	}

	/// <summary>Схематизированная плата шкафа: своя задаётся в карточке, иначе выводится из габарита корпуса, иначе — по умолчанию.</summary>
	private static PlateSize PlateOf(DbAsuCabinet cabinet) {
		if (ArrangementRules.IsLength(cabinet.PlateWidth) && ArrangementRules.IsLength(cabinet.PlateHeight)) {
			return new(cabinet.PlateWidth, cabinet.PlateHeight);
		}

		// The plate is taken as 50 smaller than the enclosure on each axis. For example, a 600 by
		// 800 shell gives a 550 by 750 plate. Both results must pass IsLength, otherwise the
		// default plate is used.
		if (cabinet.Enclosure is DbOpsShell shell && ArrangementRules.IsLength(shell.DbWidth - 50) && ArrangementRules.IsLength(shell.DbHeight - 50)) {
			return new(shell.DbWidth - 50, shell.DbHeight - 50);
		}

		return ArrangementRules.DefaultPlate;
	}

	/// <summary>
	/// Расставляемое оборудование состава шкафа с его позиционным обозначением.
	/// </summary>
	private static ImmutableArray<(ArrangedKey Key, String? Position, IDbObject Device)> StandingIn(CabinetContents? contents) {
		var standing = ImmutableArray.CreateBuilder<(ArrangedKey Key, String? Position, IDbObject Device)>();
		// With no contents there is nothing to place. Every device row then becomes an orphan.
		if (contents is null) {
			return standing.ToImmutable();
		}

		foreach (var node in contents.NodeControllers) {
			standing.Add((ArrangedKey.Of(node.Node, node.Unit), Markings.InNode(node.Node.InstanceName, node.Unit.Position), node.Device));
			standing.AddRange(node.Modules.Select(module => (ArrangedKey.Of(module.Node, module.Unit), Markings.InNode(module.Node.InstanceName, module.Unit.Position), (IDbObject)module.Device)));
		}

		foreach (var controller in contents.ProjectControllers) {
			standing.Add((ArrangedKey.Of(controller.Row), controller.Row.Position, controller.Row.CatalogObject));
			standing.AddRange(controller.Modules.Select(module => (ArrangedKey.Of(module.Row), module.Row.Position, module.Row.CatalogObject)));
		}

		return standing.ToImmutable();
	}

	/// <summary>
	/// Помечает части, которые выходят за плату или заходят друг на друга.
	/// </summary>
	private static void Mark(
		PlateSize plate,
		ImmutableArray<ArrangedRail> rails,
		ImmutableArray<ArrangedDuct> ducts,
		ImmutableArray<ArrangedDevice> devices
	) {
		var whole = new PlateRect(0, 0, plate.Width, plate.Height);
		var standing = devices.Where(device => device.IsPlaced).ToImmutableArray();
		// Unplaced devices are skipped and keep their default flags.
		foreach (var part in rails.Concat<ArrangedPart>(ducts).Concat(standing)) {
			part.IsOutsidePlate = !whole.Contains(part.Bounds);
		}

		// Each pair of placed devices is checked once, and each device is checked against every
		// duct. Rails are not checked for overlap, and neither are ducts against each other.
		for (var index = 0; index < standing.Length; index++) {
			for (var other = index + 1; other < standing.Length; other++) {
				MarkOverlap(standing[index], standing[other]);
			}

			foreach (var duct in ducts) {
				MarkOverlap(standing[index], duct);
			}
		}
	}

	private static void MarkOverlap(ArrangedPart first, ArrangedPart second) {
		if (!first.Bounds.Overlaps(second.Bounds)) {
			return;
		}

		// Both parts are flagged. Flags are only ever set here, never cleared.
		first.Overlaps = true;
		second.Overlaps = true;
	}
}

/// <summary>
/// Прямоугольник на плате; начало отсчёта — левый нижний угол платы.
/// </summary>
public readonly record struct PlateRect(Double Left, Double Bottom, Double Width, Double Height) {
	/// <summary>Допуск сравнения границ.</summary>
	internal const Double Tolerance = 0.01;

	public Double Right => this.Left + this.Width;

	public Double Top => this.Bottom + this.Height;

	/// <summary>
	/// Edges may stick out by up to Tolerance and still count as inside.
	/// </summary>
	public Boolean Contains(PlateRect other) =>
		other.Left >= this.Left - Tolerance && other.Bottom >= this.Bottom - Tolerance
		&& other.Right <= this.Right + Tolerance && other.Top <= this.Top + Tolerance;

	/// <summary>
	/// Overlap needs a shared width and height greater than Tolerance on both axes, so parts that
	/// only touch edges do not overlap.
	/// </summary>
	public Boolean Overlaps(PlateRect other) =>
		Math.Min(this.Right, other.Right) - Math.Max(this.Left, other.Left) > Tolerance
		&& Math.Min(this.Top, other.Top) - Math.Max(this.Bottom, other.Bottom) > Tolerance;
}
