/*
 * Wraps a Revit spatial element geometry result so callers can get the space's solid and learn
 * what kind of building element bounds a face of it. GetBoundaryElementType takes the face's first
 * boundary info and resolves its element, either in the given document or through a link instance
 * into the linked document. It then maps that element's Revit class to a boundary category, with
 * Other as the fallback.
 */
namespace Prisarix.RPlatform.Realization.Geometry
{
	using RBim.RPlatform;
	using RBim.RPlatform.Geometry;
	using RBim.RPlatform.General;
	using Guard;
	using General;
	using Autodesk.Revit.DB;
	using System.Linq;
	/// <summary>
	/// Представляет результат геометрического расчёта.
	/// </summary>
	public sealed class SpatialElementGeometryResult : 
		ISpatialElementGeometryResult
	{
		#region Поля
		/// <summary>
		/// Представляет результат геометрического расчета API Revit.
		/// </summary>
		private readonly SpatialElementGeometryResults _revitResult;
		#endregion
		#region Инициализация
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="SpatialElementGeometryResult"/>.
		/// </summary>
		/// <exception cref="T:Prisarix.Guard.ParameterNullException">Параметр <paramref name="results"/> пустой.</exception>
		public SpatialElementGeometryResult
			(
				SpatialElementGeometryResults results
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(results, nameof(results));
			_revitResult = results;
		}
		#endregion
		#region Реализация ISpatialElementGeometryResult
		/// <summary>
		/// Получить геометрию пространства.
		/// </summary>
		/// <returns>Геометрия.</returns>
		public ISolid GetSpatialElementGeometry()
		{
			// Each call wraps the result in a new Solid, whose constructor guard throws if the
			// geometry is null.
			return new Solid(_revitResult.GetGeometry());
		}
		/// <summary>
		/// Возвращает тип ограничивающего элемента.
		/// </summary>
		/// <param name="face">Грань геометрии.</param>
		/// <param name="document">Документ, где расположен элемент.</param>
		/// <returns>Тип.</returns>
		public SpatialBoundaryElementType GetBoundaryElementType
			(
				IFace face,
				IRevitDocument document
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(face, nameof(face));
			Guard
				.ThrowIf
					.Argument
					.IsNull(document, nameof(document));
			// Only the first boundary info entry is used; a face with no entries falls straight
			// through to Other.
			var boundaryFace = _revitResult.GetBoundaryFaceInfo(((Face)face).RevitFace).FirstOrDefault();
			if(boundaryFace != null)
			{
				Element element = null;
				// A valid host id means the element is in the current document; otherwise the link
				// instance id is tried.
				if(boundaryFace.SpatialBoundaryElement.HostElementId != ElementId.InvalidElementId)
				{
					element = ((RevitDocument)document).Document.GetElement(boundaryFace.SpatialBoundaryElement.HostElementId);
				}
				else if(((RevitDocument)document).Document.GetElement(boundaryFace.SpatialBoundaryElement.LinkInstanceId) is RevitLinkInstance link)
				{
					// When the linked document is not loaded, the null-conditional leaves element
					// null, which ends as Other.
					element = link.GetLinkDocument()?.GetElement(boundaryFace.SpatialBoundaryElement.LinkedElementId);
				}
				// A null element or any type not listed matches no case and returns Other below.
				switch(element)
				{
					case Wall _:
						return SpatialBoundaryElementType.Wall;
					case Ceiling _:
						return SpatialBoundaryElementType.Ceiling;
					case Floor _:
						return SpatialBoundaryElementType.Floor;
					case RoofBase _:
						return SpatialBoundaryElementType.Roof;
				}
			}
			return SpatialBoundaryElementType.Other;
		}
		#endregion
	}
}
