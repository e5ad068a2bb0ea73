namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.Geometry.Objects;
	using RBim.RPlatform.Geometry;
	using Guard;
	using Autodesk.Revit.DB;
	using Realization.Extensions;
	/// <summary>
	/// Представляет геометрический слой модели Revit.
	/// </summary>
	internal sealed class RevitGeometryElement : GeometryObject, IRevitGeometryElement
	{
		#region Тривиальные методы
		/// <summary>
		/// Представляет геометрический слой модели Revit.
		/// </summary>
		public Autodesk.Revit.DB.GeometryElement RevitElement
		{
			get;
		}
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="RevitGeometryElement"/>.
		/// </summary>
		/// <param name="revitElement">Слой геометрии.</param>
		public RevitGeometryElement
			(
				Autodesk.Revit.DB.GeometryElement revitElement
			) : base(revitElement)
		{
			// The base constructor already receives the element before this guard runs, so a null
			// reaches the base class first.
			Guard
				.ThrowIf
					.Argument
					.IsNull(revitElement, nameof(revitElement));
			RevitElement = revitElement;
		}
		#endregion
		#region Реализация IRevitGeometryElement
		/// <summary>
		/// Трансформирует геометрический элемент модели Revit.
		/// </summary>
		/// <param name="transform">Объект, описывающий трансформацию.</param>
		/// <returns>Трансформированный элемент.</returns>
		public IRevitGeometryElement Transform
			(
				ITransform transform
			)
		{
			// The result wraps a transformed copy from the host, and this element is left as it
			// was. The cast requires a Transform from this layer.
			return new RevitGeometryElement(RevitElement.GetTransformed(((Transform)transform).RevitTransform));
		}
		/// <summary>
		/// Возвращает ограничивающую коробку элемента.
		/// </summary>
		/// <returns>Ограничивающая коробка.</returns>
		public BoundingBox3D GetBoundingBox()
		{
			// The corners are read as stored, and the box's own Transform is not applied here,
			// unlike Solid.GetBoundingBox.
			Autodesk.Revit.DB.BoundingBoxXYZ bb = RevitElement.GetBoundingBox();
			// The box is built with the maximum corner first and the minimum corner second.
			return new BoundingBox3D(bb.Max.ToPosition3D(), bb.Min.ToPosition3D());
		}
		#endregion
	}
}
