/*
 * Serializable snapshot of one IFC space. Identity, names, height and floor contour are fixed at
 * construction. Storey elevation, storey name and building name start as 0 and empty and can be
 * set afterwards.
 */
using System;
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Services;

[Serializable]
public sealed class IfcSpaceView : IIfcSpaceView
{
	readonly List<Point3d> _contour = null!;

	public IfcSpaceView( string unicId, string name, string fullName, IReadOnlyList<Point3d> vertices, double height )
	{
		IfcUnicId = unicId;
		Name      = name;
		FullName  = fullName;
		Height    = height;
		// Copying the vertices means later changes to the caller's list do not alter this contour.
		_contour  = new List<Point3d>( vertices );

		ElevationStorey = 0.0;
		StoreyName      = string.Empty;
		BuildingName    = string.Empty;
	}

	public string IfcUnicId { get; }
	public string Name { get; }
	public string FullName { get; }

	public IReadOnlyList<Point3d> Countour
	{
		get => _contour;
	}

	public double Height { get; }
	public double ElevationStorey { get; set; }
	public string StoreyName { get; set; }
	public string BuildingName { get; set; }
}
