namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.Geometry.Objects;
	using Prisarix.Geometry.Objects.Mesh;
	using RBim.RPlatform.General;
	using RBim.RPlatform.Geometry;
	using Guard;
	using Realization.Extensions;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	/// <summary>
	/// Представляет примитив модели - твердое тело.
	/// </summary>
	internal sealed class Solid : 
		GeometryObject, ISolid
	{
		#region Константы
		/// <summary>
		/// Представляет коэффициент детализации по умолчанию.
		/// </summary>
		private const double DefaultLevelOfDetail = 0.5;
		#endregion
		#region Свойства
		/// <summary>
		/// Объект твердого тела из API Revit.
		/// </summary>
		public Autodesk.Revit.DB.Solid RevitSolid
		{
			get;
		}
		/// <summary>
		/// Возвращает площадь поверхности тела.
		/// </summary>
		public double SurfaceArea
		{
			get
			{
				return RevitSolid.SurfaceArea;
			}
		}
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="Solid"/>.
		/// </summary>
		/// <param name="revitSolid">Твердое тело из API Revit.</param>
		public Solid
			(
				Autodesk.Revit.DB.Solid revitSolid
			) : base(revitSolid)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(revitSolid, nameof(revitSolid));
			RevitSolid = revitSolid;
		}
		#endregion
		#region Методы
		/// <summary>
		/// Возвращает набор граней тела.
		/// </summary>
		/// <returns>Набор граней.</returns>
		public IEnumerable<IFace> GetFaces()
		{
			return from
						face in RevitSolid.Faces.OfType<Autodesk.Revit.DB.Face>()
				   select
						new Face(face);
		}
		/// <summary>
		/// Возвращает кривые пересечения твердого тела с другой кривой.
		/// </summary>
		/// <param name="curve">Кривая, относительно которой вычисляется пересечение с текущим телом.</param>
		/// <returns>Геометрия пересечения.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="curve"/> пустой.</exception>
		public ISolidCurveIntersection IntersectWithCurve(ICurve curve)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(curve, nameof(curve));
			return new SolidCurveIntersection(RevitSolid.IntersectWithCurve(((Curve)curve).RevitCurve, null));
		}
		/// <summary>
		/// Выполняет триангуляцию текущей геометрии.
		/// </summary>
		/// <returns>Список треугольников текущей сетки.</returns>
		public IEnumerable<MeshTriangle> Triangulate()
		{
			return Triangulate(DefaultLevelOfDetail);
		}
		/// <summary>
		/// Выполняет триангуляцию текущей геометрии.
		/// </summary>
		/// <param name="levelOfDetail">Уровень детализации, который определяет размер треугольников.
		/// Чем больше значение, тем меньше размер, и больше треугольников будет создано для тайла.</param>
		/// <returns>Список треугольников текущей сетки.</returns>
		public IEnumerable<MeshTriangle> Triangulate(double levelOfDetail)
		{
			List<MeshTriangle> resultList = new List<MeshTriangle>();
			foreach(IFace face in GetFaces())
			{
				IMesh mesh = face.Triangulate(levelOfDetail);
				// A face that yields a null mesh makes the comparison false, so it adds no
				// triangles and does not throw.
				for(int index = 0; index < mesh?.TrianglesCount; index++)
				{
					Position3D[] trianglePositions = mesh.GetTriangle(index);
					Vector3D firstVertex = trianglePositions[0].ToVector();
					Vector3D secondVertex = trianglePositions[1].ToVector();
					Vector3D thirdVertex = trianglePositions[2].ToVector();
					MeshTriangle triangle = new MeshTriangle(firstVertex, secondVertex, thirdVertex);
					// Triangles that MeshTriangle reports as not valid are dropped, so the count
					// can be lower than the sum of TrianglesCount.
					if(triangle.IsValid)
					{
						resultList.Add(triangle);
					}
				}
			}
			// The list is built eagerly, so the faces are read once per call and later changes to
			// the solid do not affect it.
			return resultList;
		}
		/// <summary>
		/// Возвращает ограничивающую коробку элемента.
		/// </summary>
		/// <returns>Ограничивающая коробка.</returns>
		public BoundingBox3D GetBoundingBox()
		{
			// The box corners are local to the box Transform and are mapped into model coordinates
			// before the box is built.
			Autodesk.Revit.DB.BoundingBoxXYZ bb = RevitSolid.GetBoundingBox();
			Autodesk.Revit.DB.Transform transform = bb.Transform;
			Autodesk.Revit.DB.XYZ transMax = transform.OfPoint(bb.Max);
			Autodesk.Revit.DB.XYZ transMin = transform.OfPoint(bb.Min);
			return new BoundingBox3D(transMax.ToPosition3D(), transMin.ToPosition3D());
		}
		#endregion
		#region Реализация IComposedOfTriangles
		/// <summary>
		/// Возвращает все треугольники фигуры. 
		/// </summary>
		/// <returns>Список значений.</returns>
		public IEnumerable<MeshTriangle> GetTriangles()
		{
			// This uses the default level of detail of 0.5, the same as the parameterless
			// Triangulate.
			return Triangulate();
		}
		/// <summary>
		/// Возвращает коллекцию треугольников фигуры, где ключ - идентификатор материала.
		/// Значение - список треугольников.
		/// </summary>
		/// <returns>Словарь.</returns>
		public IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId()
		{
			Dictionary<int, List<MeshTriangle>> dictionary = new Dictionary<int, List<MeshTriangle>>();
			foreach(var face in GetFaces())
			{
				// The cast requires every face from GetFaces to implement IComposedOfTriangles. A
				// face that does not will throw.
				foreach(KeyValuePair<int, ReadOnlyCollection<MeshTriangle>> pair in ((IComposedOfTriangles)face).GetTrianglesWithMaterialId())
				{
					int materialId = pair.Key;
					List<MeshTriangle> triangles = pair.Value.ToList();
					// When several faces share a material id, their triangles are merged into one
					// list in face order.
					if(dictionary.TryGetValue(materialId, out List<MeshTriangle> existing))
					{
						existing.AddRange(triangles);
					}
					else
					{
						dictionary.Add(materialId, triangles);
					}
				}
			}
			// Each list is wrapped as read-only without copying, and the result is a fresh
			// dictionary for every call.
			return new ReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>>(dictionary.ToDictionary(item => item.Key, item => item.Value.AsReadOnly()));
		}
		#endregion
	}
}
