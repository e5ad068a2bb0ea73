namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.RBim.RPlatform;
	using Prisarix.RBim.RPlatform.General;
	using Prisarix.RBim.RPlatform.Geometry;
	using Prisarix.RPlatform.Realization.General;
	using Guard;
	/// <summary>
	/// Представляет модельную кривую Revit.
	/// </summary>
	public sealed class RevitModelCurve : RevitElement, IModelCurve
	{
		#region Поля
		/// <summary>
		/// Представляет модельную кривую Revit.
		/// </summary>
		private readonly Autodesk.Revit.DB.ModelCurve _revitModelCurve;
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="RevitModelCurve"/>.
		/// </summary>
		/// <param name="modelCurve">Модельная кривая Revit.</param>
		public RevitModelCurve
			(
				Autodesk.Revit.DB.ModelCurve modelCurve
			) : base(modelCurve)
		{
			// The base class receives the curve before this guard runs, so its own handling of
			// null comes first.
			Guard
				.ThrowIf
				  .Argument
				  .IsNull(modelCurve, nameof(modelCurve));
			_revitModelCurve = modelCurve;
		}
		#endregion
		#region Реализация IModelCurve
		/// <summary>
		/// Представляет геометрию кривой.
		/// </summary>
		public ICurve GeometryCurve
		{
			get
			{
				// Each read wraps the host's current geometry curve in a new object, so callers
				// should not expect the same instance twice.
				return new Curve(_revitModelCurve.GeometryCurve);
			}
		}
		#endregion
	}
}
