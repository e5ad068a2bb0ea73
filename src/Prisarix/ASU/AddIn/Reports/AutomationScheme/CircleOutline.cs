/*
 * Outline of a device drawn as a circle of radius 5, which supplies its half sizes, its width at a
 * height offset and its picture.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>Устройство в кружке.</summary>
internal sealed class CircleOutline : IDeviceOutline
{
	/// <summary>Радиус кружка на схеме.</summary>
	public const double Radius = 5;

	public double HalfWidth => Radius;

	public double HalfHeight => Radius;

	/// <summary>
	/// Half chord at a vertical offset, 0 beyond the radius. Example: offset 3 gives 4.
	/// </summary>
	public double ReachAt(double offset) => Math.Sqrt(Math.Max(Radius * Radius - offset * offset, 0));

	public SheetPicture At(Point3d center) => new(ImmutableArray<SchemeSegment>.Empty, [new SchemeCircle(center, Radius)], ImmutableArray<SchemeLabel>.Empty);
}
