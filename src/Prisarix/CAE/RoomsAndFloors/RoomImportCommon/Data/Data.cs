/*
 * Data types for an imported building, all exposed through get-only properties. A Model holds a
 * Building and a table of Graphic meshes keyed by integer id. The Building holds Levels, and each
 * Level holds GraphicElements and SpatialElements, the latter with a contour and a height.
 * Constructors reject null arguments through Guard, and Graphic also rejects an empty mesh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data
{
	public sealed class Building
	{
		public int Number { get; }
		public string Name { get; }
		public IReadOnlyList<Level> Levels { get; }

		public Building([NotNull] string number, [NotNull] string name, [NotNull] IReadOnlyList<Level> levels)
		{
			Guard.ThrowIf.Argument.IsNull(number, nameof(number));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));

			// Number arrives as text and is parsed with Convert.ToInt32. A non-numeric string such
			// as "B1" throws FormatException, and a value beyond the Int32 range throws
			// OverflowException.
			Number = Convert.ToInt32(number);
			Name = name;
			Levels = levels;
		}
	}

	public sealed class Graphic
	{
		public Material Material { get; }
		public IReadOnlyList<MeshTriangle> Mesh { get; }

		/// <summary>
		/// A Graphic needs a non-null material and at least one triangle, so an empty mesh in the
		/// imported file makes the import throw.
		/// </summary>
		internal Graphic(Material material, [NotNull] List<MeshTriangle> mesh)
		{
			Guard.ThrowIf.Argument.IsNull(material, nameof(material));
			Guard.ThrowIf.Argument.IsNullOrEmpty(mesh, nameof(mesh));

			Material = material;
			Mesh = mesh;
		}
	}

	public sealed class GraphicElement
	{
		public string Id { get; }
		public string Type { get; }
		public IReadOnlyList<int> GraphicIds { get; }
		public Point3D InstallationPoint { get; }
		public RotationData RotationData { get; }

		public GraphicElement([NotNull] string id, [NotNull] string type, [NotNull] IReadOnlyList<int> graphicIds, Point3D installationPoint, RotationData rotationData)
		{
			Guard.ThrowIf.Argument.IsNull(graphicIds, nameof(graphicIds));
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));

			Id = id;
			Type = type;
			GraphicIds = graphicIds;
			InstallationPoint = installationPoint;
			RotationData = rotationData;
		}
	}

	public sealed class Level
	{
		public string Id { get; }
		public string Name { get; }
		/// <summary>
		/// Elements and SpatialElements are the very lists passed to the constructor, so callers
		/// can still add to or remove from them.
		/// </summary>
		public List<GraphicElement> Elements { get; }
		public List<SpatialElement> SpatialElements { get; }
		public double ElevationInMm { get; }

		public Level([NotNull] string id, [NotNull] string name, [NotNull] List<GraphicElement> elements,
			[NotNull] List<SpatialElement> spatialElements, double elevationInMm)
		{
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			Guard.ThrowIf.Argument.IsNull(elements, nameof(elements));
			Guard.ThrowIf.Argument.IsNull(spatialElements, nameof(spatialElements));

			Id = id;
			Name = name;
			Elements = elements;
			SpatialElements = spatialElements;
			ElevationInMm = elevationInMm;
		}
	}

	public sealed class Material
	{
		/// <summary>
		/// A default EntityColor is used here. The importer relies on this constructor for graphics
		/// whose material id is missing.
		/// </summary>
		public Material()
		{
			Color = new EntityColor();
		}

		/// <summary>
		/// Byte channels are scaled to 0..1 by dividing by 255, so 128 gives about 0.502. Alpha is
		/// taken as a double that is already scaled.
		/// </summary>
		public Material(byte r, byte g, byte b, double a)
		{
			Color = new EntityColor(ConvertColorFromByteToDoubleFormat(r), ConvertColorFromByteToDoubleFormat(g),
				ConvertColorFromByteToDoubleFormat(b), a);
		}

		public Material(double r, double g, double b, double a)
		{
			Color = new EntityColor(r, g, b, a);
		}

		private double ConvertColorFromByteToDoubleFormat(byte val)
		{
			return val / 255.0;
		}

		public EntityColor Color { get; }
	}

	public sealed class Model
	{
		public Building Building { get; }
		public IReadOnlyDictionary<int, Graphic> Graphics { get; }

		public Model([NotNull] Building building, [NotNull] IReadOnlyDictionary<int, Graphic> graphics)
		{
			Guard.ThrowIf.Argument.IsNull(building, nameof(building));
			Guard.ThrowIf.Argument.IsNull(graphics, nameof(graphics));

			Building = building;
			Graphics = graphics;
		}
	}

	/// <summary>
	/// Being a struct, RotationData is copied on assignment, and its default value holds default
	/// Point3d bases.
	/// </summary>
	public struct RotationData
	{
		public Point3d BasisX { get; }
		public Point3d BasisY { get; }
		public Point3d BasisZ { get; }

		public RotationData(Point3d basisX, Point3d basisY, Point3d basisZ)
		{
			BasisX = basisX;
			BasisY = basisY;
			BasisZ = basisZ;
		}
	}

	public sealed class SpatialElement
	{
		public string Id { get; }
		public string Number { get; }
		public string Name { get; }
		public IReadOnlyList<Point3d> Contour { get; }
		public double HeightInMm { get; }

		/// <summary>
		/// The contour arrives as Point3D values and is copied coordinate by coordinate into a new
		/// Point3d list. Later changes to the source collection therefore do not show up in
		/// Contour.
		/// </summary>
		public SpatialElement([NotNull] string id, [NotNull] string number, [NotNull] string name,
			IReadOnlyCollection<Point3D> contour, double heightInMm)
		{
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			Guard.ThrowIf.Argument.IsNull(number, nameof(number));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));

			Id = id;
			Number = number;
			Name = name;
			Contour = contour.Select(p => new Point3d(p.X, p.Y, p.Z)).ToList();
			HeightInMm = heightInMm;
		}
	}
}
