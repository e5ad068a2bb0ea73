namespace Prisarix.RPlatform.Realization.Geometry
{
	using RBim.RPlatform.General;
	using RBim.RPlatform.Geometry;
	using Autodesk.Revit.DB;
	using Guard;
	using General;
	/// <summary>
	/// Представляет плоскость.
	/// </summary>
	public sealed class Plane : IPlane
	{
		#region Свойства
		/// <summary>
		/// Представляет объект плоскости API Revit.
		/// </summary>
		public Autodesk.Revit.DB.Plane RevitPlane
		{
			get;
		}
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="Plane"/>.
		/// </summary>
		/// <param name="revitPlane">Объект плоскости в API Revit.</param>
		public Plane
			(
				Autodesk.Revit.DB.Plane revitPlane
			)
		{
			// The host plane is kept as given and never replaced, so every reference taken later
			// refers to this same plane.
			Guard
				.ThrowIf
				.Argument
				.IsNull(revitPlane, nameof(revitPlane));
			RevitPlane = revitPlane;
		}
		#endregion
		#region Методы
		/// <summary>
		/// Возвращает ссылку на плоскость.
		/// </summary>
		/// <param name="document">Документ Revit, в котором осуществляется доступ к плоскости.</param>
		/// <returns>Ссылка на плоскость.</returns>
		/// <exception cref="T:Prisarix.Guard.ParameterNullException">Параметр <paramref name="document"/> не инициализирован.</exception>
		public IElementReference GetReference(IRevitDocument document)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(document, nameof(document));
			// Each call creates a new sketch plane element in the document, so it must run inside
			// an open transaction and repeated calls add more elements. The cast requires the
			// document to be a RevitDocument.
			return new ElementReference(SketchPlane.Create(((RevitDocument)document).Document, RevitPlane).GetPlaneReference());
		}
		#endregion
	}
}
