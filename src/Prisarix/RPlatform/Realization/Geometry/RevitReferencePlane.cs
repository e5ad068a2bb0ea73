namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.RBim.RPlatform;
	using Prisarix.RBim.RPlatform.General;
	using Prisarix.RBim.RPlatform.Geometry;
	using Prisarix.RPlatform.Realization.General;
	using Guard;
	using Autodesk.Revit.DB;
	/// <summary>
	/// Представляет опорную плоскость Revit.
	/// </summary>
	public sealed class RevitReferencePlane : RevitElement, IRevitReferencePlane
	{
		#region Поля
		/// <summary>
		/// Представляет опорную плоскость.
		/// </summary>
		private readonly ReferencePlane _referencePlane;
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="RevitReferencePlane"/>.
		/// </summary>
		/// <param name="referencePlane">Опорная плоскость Revit.</param>
		public RevitReferencePlane
			(
				ReferencePlane referencePlane
			) : base(referencePlane)
		{
			// The base class receives the plane before this check, so a null reaches the base
			// class first.
			Guard
				.ThrowIf
				  .Argument
				  .IsNull(referencePlane, nameof(referencePlane));
			_referencePlane = referencePlane;
		}
		#endregion
		#region Реализация IRevitReferencePlane
		/// <summary>
		/// Возвращает ссылку на опорную плоскость.
		/// </summary>
		public IElementReference Reference
		{
			get
			{
				// Each read builds a new reference wrapper around the reference plane's own
				// reference.
				return new ElementReference(_referencePlane.GetReference());
			}
		}
		#endregion
	}
}
