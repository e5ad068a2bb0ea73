namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.RBim.RPlatform;
	using Prisarix.RBim.RPlatform.General;
	using Prisarix.RBim.RPlatform.Geometry;
	using Prisarix.RPlatform.Realization.General;
	using Guard;
	using Autodesk.Revit.DB;
	/// <summary>
	/// Представляет примитив модели - эскизная плоскость.
	/// </summary>
	public sealed class RevitSketchPlane : RevitElement, IRevitSketchPlane
	{
		#region Свойства
		/// <summary>
		/// Эскизная плоскость API.
		/// </summary>
		public Autodesk.Revit.DB.SketchPlane SketchPlane
		{
			get;
		}
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="RevitSketchPlane"/>.
		/// </summary>
		/// <param name="sketchPlane">Эскизная плоскость API.</param>
		public RevitSketchPlane
			(
				Autodesk.Revit.DB.SketchPlane sketchPlane
			) : base(sketchPlane)
		{
			// The base class receives the sketch plane before this guard, so a null reaches the
			// base class first.
			Guard
				.ThrowIf
					.Argument
					.IsNull(sketchPlane, nameof(sketchPlane));
			SketchPlane = sketchPlane;
		}
		#endregion
		#region Реализация IRevitSketchPlane
		/// <summary>
		/// Возвращает ссылку на плоскость.
		/// </summary>
		/// <returns>Ссылка на плоскость.</returns>
		public IElementReference GetPlaneReference()
		{
			// Each call creates a new wrapper, so equality between two results rests on
			// ElementReference rather than on identity.
			return new ElementReference(SketchPlane.GetPlaneReference());
		}
		#endregion
	}
}
