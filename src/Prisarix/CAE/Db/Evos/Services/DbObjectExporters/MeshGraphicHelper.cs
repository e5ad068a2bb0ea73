using System;
using System.Collections.Generic;
using Evos.Api.Model.Graphic;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Utils.Point3d;
using Exchange = Evos.CommonValueObjects;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

/// <summary>
/// Класс представляет набор вспомогательных методов для графов моделей Evos.
/// </summary>
public static class MeshGraphicHelper
{
	/// <summary>
	/// Метод генерирует мэш-графику для каналов.
	/// </summary>
	/// <param name="canalFormParameters">Параметры канала.</param>
	/// <param name="length">Длина канала.</param>
	/// <param name="color">Цвет канала.</param>
	/// <param name="extrusionAxis">Ось экструзии канала.</param>
	/// <returns>Мэш-графика для канала.</returns>
	public static MeshGraphic CreateLinearMeshGraphic(LinearFormParameters canalFormParameters, double length, EntityColor color, Point3d? extrusionAxis = default)
	{
		List<Point3d> profilePoints;

		// Any shape other than Rectangle falls through to the circular profile, so a new
		// cross-section kind is drawn as a circle until a branch is added here.
		if (canalFormParameters.CrossSection == CrossSectionShape.Rectangle)
		{
			profilePoints = GetRectangleProfile(canalFormParameters.MaxX, canalFormParameters.MaxY);
		}
		else
		{
			profilePoints = GetCircleProfile(canalFormParameters.Diameter / 2);
		}

		// Normalizing first makes the mesh length equal to length whatever the magnitude of the
		// given axis; a zero-length axis cannot be normalized into a direction.
		Point3d axis = (extrusionAxis ?? Point3d.AxeZ).Normalize();
		Point3d vector = axis * length;
		// Not centred: the channel starts at the local origin and runs one full length along the
		// axis; closed, so both end caps are emitted.
		return GenerateExtrudedMesh(profilePoints, vector, color, false, true);
	}

	/// <summary>
	/// Метод генерирует мэш-графику объекта с помощью экструзии профиля по вектору.
	/// </summary>
	/// <param name="profileXY">Профиль.</param>
	/// <param name="extrusionVector">Вектор экструзии.</param>
	/// <param name="color">Цвет графики.</param>
	/// <param name="centerAroundOrigin">Центрировать графику относительно локального нуля.</param>
	/// <param name="isClosed">Признак того, что грани графика являются закрытой поверхностью.</param>
	/// <returns>Мэш-графика для объекта.</returns>
	public static MeshGraphic GenerateExtrudedMesh(IReadOnlyCollection<Point3d> profileXY, Point3d extrusionVector, EntityColor color, bool centerAroundOrigin, bool isClosed)
	{
		// Vertices are laid out as profileCount bottom points followed by profileCount top points;
		// every index below relies on that order.
		int profileCount = profileXY.Count;

		List<Point3d> vertices = new(profileCount * 2);
		// Capacity estimate: 6 indices per side quad plus 6 for the two fan caps of profileCount-2
		// triangles each; for a 36-point circle that is 216 + 204 = 420.
		List<int> faceIndices = new(profileCount * 6 + (profileCount - 2) * 6);

		Matrix3d matrix = new();
		// The matrix places the XY profile in the plane perpendicular to the extrusion vector, so
		// the profile must be given in XY with Z = 0.
		matrix.SetToPlaneToWorld(extrusionVector);

		Point3d lowerZOffset, upperZOffset;

		if (centerAroundOrigin)
		{
			// Centred mode splits the vector evenly, e.g. a 100 mm extrusion spans -50 to +50
			// along the axis.
			lowerZOffset = -extrusionVector * 0.5;
			upperZOffset = extrusionVector * 0.5;
		}
		else
		{
			lowerZOffset = Point3d.Zero;
			upperZOffset = extrusionVector;
		}

		foreach (Point3d p in profileXY)
		{
			Point3d transformedPoint = p * matrix;
			vertices.Add(transformedPoint + lowerZOffset); // Нижняя грань
		}

		foreach (Point3d p in profileXY)
		{
			Point3d transformedPoint = p * matrix;
			vertices.Add(transformedPoint + upperZOffset); // Верхняя грань
		}

		for (int i = 0; i < profileCount; i++)
		{
			// The modulo wraps the last side quad back to vertex 0, closing the tube; with
			// profileCount = 4 the last quad joins 3 with 0.
			int next = (i + 1) % profileCount;

			// Боковая грань (2 треугольника)
			// Tri 1
			int b1 = i;
			int t1 = i + profileCount;
			int b2 = next;
			int t2 = next + profileCount;

			// The two triangles of each side quad share the edge b2-t1; their winding must match
			// the caps for consistent outward faces.
			faceIndices.Add(b1);
			faceIndices.Add(b2);
			faceIndices.Add(t1);

			faceIndices.Add(b2);
			faceIndices.Add(t2);
			faceIndices.Add(t1);
		}

		// Caps are triangle fans from vertex 0, which is correct only for convex profiles such as
		// the rectangle and circle built here; fewer than 3 points cannot form a cap.
		if (isClosed && profileCount >= 3)
		{
			// Нижняя грань
			for (int i = 1; i < profileCount - 1; i++)
			{
				// The bottom fan is wound opposite to the top fan (i+1 before i) so that both caps
				// face away from the solid.
				faceIndices.Add(0);
				faceIndices.Add(i + 1);
				faceIndices.Add(i);
			}

			int offset = profileCount;

			// Верхняя грань
			for (int i = 1; i < profileCount - 1; i++)
			{
				faceIndices.Add(offset);
				faceIndices.Add(offset + i);
				faceIndices.Add(offset + i + 1);
			}
		}

		// The mesh goes through the normalizer, and its output replaces the raw lists, so the
		// final vertex and face counts may differ from the ones built above.
		TriangulatedMeshNormalizer triangulatedMeshNormalizer = new(vertices, faceIndices);

		IReadOnlyList<Point3d> normalizedVertices = triangulatedMeshNormalizer.NormalizedVerticies;
		Guard.ThrowIf.Variable.IsNull(normalizedVertices, nameof(normalizedVertices));

		IReadOnlyList<int> normalizedFaces = triangulatedMeshNormalizer.NormalizedFaces;
		Guard.ThrowIf.Variable.IsNull(normalizedFaces, nameof(normalizedFaces));

		// Coordinates are in millimetres here and are converted to metres for the exchange format,
		// e.g. 250 mm becomes 0.25 m.
		List<Position3D> transformedVertices = TransformPoints(normalizedVertices);
		Exchange.Color exchangeColor = TransformColor(color);

		// Создаем и возвращаем MeshGraphic
		return new MeshGraphic(transformedVertices.ToReadOnly(), normalizedFaces.ToReadOnly(), exchangeColor);
	}

	/// <summary>
	/// Метод возвращает профиль круга.
	/// </summary>
	/// <param name="radius">Радиус.</param>
	/// <param name="centerX">Координата x центра окружности.</param>
	/// <param name="centerY">Координата y центра окружности.</param>
	/// <param name="segments">Количество точек по окружности.</param>
	/// <returns>Профиль круга.</returns>
	public static List<Point3d> GetCircleProfile(double radius, double centerX = 0, double centerY = 0, int segments = 36)
	{
		List<Point3d> circlePoints = new(segments);
		// With the default 36 segments each step is 10 degrees; segments must be positive or the
		// step is infinite and no points are produced.
		double angleIncrement = 2 * Math.PI / segments;

		for (int i = 0; i < segments; i++)
		{
			double currentAngle = i * angleIncrement;

			Point3d currentPoint = new()
			{
				X = centerX + (radius * Math.Cos(currentAngle)),
				Y = centerY + (radius * Math.Sin(currentAngle)),
				Z = 0
			};

			circlePoints.Add(currentPoint);
		}

		return circlePoints;
	}

	/// <summary>
	/// Метод преобразует набор Point3d в позиции.
	/// </summary>
	/// <param name="originalPoints">Исходный набор точек.</param>
	/// <returns>Набор позиций.</returns>
	public static List<Position3D> TransformPoints(IReadOnlyCollection<Point3d> originalPoints)
	{
		List<Position3D> convertedPoints = new(originalPoints.Count);

		foreach (Point3d point in originalPoints)
		{
			Position3D convertedPoint = new(ValueObjectsAccess.Meter.FromMillimeter(point.X), ValueObjectsAccess.Meter.FromMillimeter(point.Y), ValueObjectsAccess.Meter.FromMillimeter(point.Z));
			convertedPoints.Add(convertedPoint);
		}

		return convertedPoints;
	}

	/// <summary>
	/// Метод возвращает профиль прямоугольника.
	/// Центр расположен в точке (0,0).
	/// </summary>
	/// <param name="widthX">Длина по X.</param>
	/// <param name="widthY">Длина по Y.</param>
	/// <returns>Профиль прямоугольника.</returns>
	public static List<Point3d> GetRectangleProfile(double widthX, double widthY)
	{
		List<Point3d> points =
		[
			new Point3d(-widthX / 2, -widthY / 2, 0),
			new Point3d(widthX / 2, -widthY / 2, 0),
			new Point3d(widthX / 2, widthY / 2, 0),
			new Point3d(-widthX / 2, widthY / 2, 0),
		];

		return points;
	}

	/// <summary>
	/// Метод преобразовывает цвет.
	/// </summary>
	/// <param name="originalColor">Исходный цвет.</param>
	/// <returns>Преобразованый цвет.</returns>
	public static Exchange.Color TransformColor(EntityColor? originalColor)
	{
		// A missing colour becomes opaque white marked as by-layer.
		return originalColor is null
			? Exchange.Color.FromSRgb(255, 255, 255, 255, true)
			: Exchange.Color.FromSRgb(originalColor.Color.R, originalColor.Color.G, originalColor.Color.B, originalColor.Color.A, originalColor.IsByLayer);
	}

	/// <summary>
	/// Метод выбирает графическое представление объекта.
	/// В зависимости от его типа возвращает трёхмерное представление.
	/// </summary>
	/// <param name="provider">Предоставитель графического представления.</param>
	/// <returns>2d/3d-представление объекта.</returns>
	public static IGraphicView? GetGraphicView(IDbGraphicProvider provider)
	{
		IGraphicView? graphicView = provider.Db3dView?.GraphicView;
		if (graphicView is null)
		{
			return null;
		}

		// A null 3D view or an unset flag both mean the view is returned unscaled.
		if (provider.Db3dView?.AutoSelectSize ?? false)
		{
			graphicView = graphicView.GetScaledView3D(provider);
		}

		return graphicView;
	}
}
