using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// Everything that distinguishes laying devices on one surface of a cabinet from laying
/// them on another: where a device stands and the plate it stands on, how many rows a surface
/// is divided into, which strips may be added to it and how they relate to its sides.
///
/// One implementation per kind of surface, and one method per thing that differs between them.
/// </summary>
public abstract class SurfaceKind
{
	/// <summary>Which part of a cabinet this surface is.</summary>
	public abstract AsuPlacementSurface Side { get; }

	/// <summary>The size of each device's plate.</summary>
	public abstract PlateSize Size { get; }

	/// <summary>Strips laid over the left and right sides of the surface.</summary>
	public abstract StripAccessory Rails { get; }

	/// <summary>Strips laid along the top and bottom of the surface.</summary>
	public abstract StripAccessory Ducts { get; }

	/// <summary>
	/// Both members return scene coordinates measured against the cabinet frame given to them.
	/// Backing is placed from the origin that SceneOrigin gives for the same frame.
	/// </summary>
	internal abstract Point3d SceneOrigin(PartSize frame);
	internal abstract ImmutableArray<(SceneBox Box, EntityColor Color)> Backing(Point3d origin, PartSize frame);

	/// <summary>
	/// The rectangle of one of this surface's base plates rests in, relative to the surface:
	/// what the rack lines are measured over.  <c>null</c> where the surface is not a rack side.
	/// </summary>
	// A property, not a method of the rack kind: checking one means knowing the kind's type,
	// and the kinds' names are not part of this interface.
	public virtual RackField? Field => null;

	/// <summary>
	/// Whether this surface holds loose devices, or only what is stripped onto it.  Devices
	/// are laid over a shell only where one stands against the surface; where the strips fill
	/// it, a device under one would pass through it — and be unreachable unless it sticks out.
	/// </summary>
	public virtual bool HoldsLooseDevices => true;

	/// <summary>
	/// Whether this surface holds strips that may be resized.  A rail runs over one axis at
	/// the surface; a duct runs into the surface behind devices laid over it, and a section
	/// change there would resize rails merely nearby.  The owner decides per surface: its
	/// bodies depend on the type, which is itself an input.
	/// </summary>
	public virtual bool StripsResize => true;

	/// <summary>
	/// Whether the cabinet's own shells stop rendering once this surface is reported opaque.
	/// True for the front sides — plates and a swing door — which cover the cabinet by winning
	/// its Z-buffer.  Overridden only by the back panel: it has no opaque backing at all, and
	/// excluding it whole-sale from the shut scene is what keeps its outline from drawing and
	/// lets a failed back open purely by its configured angle.
	/// </summary>
	internal virtual bool DrawnShut => true;

	/// <summary>
	/// The sides of a cabinet in front of which anything can be put: a rack's one, and a
	/// cabinet's front plate with its front door.
	/// </summary>
	/// <param name="cabinet">The cabinet to read them from.</param>
	internal static ImmutableArray<SurfaceKind> SidesOf(DbAsuCabinet cabinet)
	{
		ThrowIf.Argument.IsNull(cabinet);
		// A rack offers one surface. Any other cabinet offers its front plate and its door, and
		// the door is sized by the plate.
		if (cabinet.IsRack)
			return ImmutableArray.Create<SurfaceKind>(new RackKind(cabinet));

		var front = new PlateKind(cabinet);
		// The door takes the plate's size, so the plate kind has to be built first.
		return ImmutableArray.Create<SurfaceKind>(front, new DoorKind(cabinet, front.Size));
	}

	/// <summary>
	/// The first free place a strip would keep if added now: along the rail row, just under
	/// the cross rails already laid across the side.  Where there are none, under the top.
	/// </summary>
	/// <param name="surface">The surface being laid the strip on.</param>
	public virtual StripPlace NewStrip(ArrangedSurface surface)
	{
		ThrowIf.Argument.IsNull(surface);
		// Only horizontal strips limit the next free row; vertical rails are ignored. Duplicate Y
		// values do no harm, since only the minimum is used.
		List<double> crossRails = surface.Rails.Concat<ArrangedStrip>(surface.Ducts).Where(strip => !strip.IsVertical).Select(strip => strip.Placement.Y).ToList();
		// The new strip goes 100 below the lowest horizontal strip, or 100 below the top of the
		// surface. On a surface 800 high with cross strips at 600 and 400, y is 300. The result
		// can turn negative, and nothing here clamps it.
		double y = crossRails.Count == 0 ? surface.Size.Height - 100 : crossRails.Min() - 100;
		return new StripPlace(0, y, 0);
	}

	/// <summary>
	/// Where a strip stands with its run's start at <paramref name="x"/>/<paramref name="y"/>,
	/// or <c>null</c> where nothing takes one.
	/// </summary>
	public virtual StripPlace? Settle(ArrangedSurface surface, ArrangedStrip strip, double x, double y) => new(x, y, 0);

	/// <summary>
	/// The strip's place shifted by <paramref name="dx"/>/<paramref name="dy"/>, or <c>null</c>
	/// where nothing takes one.
	/// </summary>
	public virtual StripPlace? Step(ArrangedSurface surface, ArrangedStrip strip, double dx, double dy)
	{
		ThrowIf.Argument.IsNull(strip);
		return new(strip.Placement.X + dx, strip.Placement.Y + dy, 0);
	}

	/// <summary>
	/// The strip's position with its first rack unit at <paramref name="first"/>, or
	/// <c>null</c> where nothing is numbered.  That goes for a rail running the width of a
	/// board and a duct with no rail to snap to — a duct on a rack keeps its rack unit
	/// instead, since that is what it is supported by.
	/// </summary>
	public virtual StripPlace? AtUnit(ArrangedSurface surface, ArrangedStrip strip, int first) => null;

	/// <summary>
	/// Where the strip takes the position of the rack unit it now mounts from, or <c>null</c>
	/// where nothing is numbered.  What the drag asks of a board once it lets go: fitting a
	/// rail or duct onto a rack must never number the board.
	/// </summary>
	public virtual StripPlace? Renumbered(ArrangedStrip strip) => null;

	/// <summary>
	/// The strip's position once it has taken <paramref name="material"/> — and anything else
	/// a kind keeps about the material a strip carries on it (a rail running the width of a
	/// board sets its length by it) — or <c>null</c> where the kind keeps nothing of a
	/// position: the mouse is the position of a strip laid on a rack.
	/// </summary>
	public virtual StripPlace? WithMaterial(ArrangedSurface surface, ArrangedStrip strip, IDbObject material)
	{
		ThrowIf.Argument.IsNull(strip);
		return new(strip.Placement.X, strip.Placement.Y, 0);
	}

	// How a surface decomposes a stored strip is its business, and the editors reach it through
	// the surface.  On a rack it is the rack's own conversion; on a cabinet side the
	// offset-from-face geometry already lives on the cabinet.
	internal virtual PlateRect BoundsOf(DbAsuCabinetPlacement strip, double thickness)
	{
		ThrowIf.Argument.IsNull(strip);
		// The strip's X or Y marks its centre line across the run, so half the thickness is taken
		// off that side. A vertical strip at X 50 and 20 thick spans 40 to 60.
		return strip.Vertical ? new(strip.X - thickness / 2, strip.Y, thickness, strip.Length)
							  : new(strip.X, strip.Y - thickness / 2, strip.Length, thickness);
	}

	// The part a surface joins a strip against, over the rule of the surface it lies on.  The
	// strip's anchor is subtracted before landing.
	internal virtual PartLanding LandStrip(ArrangedSurface surface, ArrangedStrip strip, PlateRect at, double reach)
	{
		ThrowIf.Argument.IsNull(surface);
		ThrowIf.Argument.IsNull(strip);
		// The strip is left out of the comparison by its DbId, so it never snaps against itself.
		// Other strips that share that id are left out as well.
		var others = surface.Rails.Concat<ArrangedStrip>(surface.Ducts)
			.Where(other => other.Placement.DbId != strip.Placement.DbId)
			.Select(other => other.Bounds)
			.ToImmutableArray();
		(double x, double y) = strip.AnchorFor(0, 0);
		// Every target is accepted. The strip's anchor is subtracted so that `at` lands by the
		// strip's own corner, and the whole surface stays available as a target.
		return PlateSnap.Land(at, others, ImmutableArray.Create(surface.Whole), reach, new(-x, -y), _ => true);
	}

	/// <summary>
	/// The frame a cabinet of this surface takes when it has no sizes of its own: the plate
	/// with a margin around it, at the least depth.
	/// </summary>
	internal virtual PartSize FrameWithoutSizes() => new(Size.Width + 100, Size.Height + 100, 250);
}
