namespace Prisarix.RPlatform.Realization.Geometry
{
	using RBim.RPlatform.Geometry;
	using Guard;
	/// <summary>
	/// Представляет параметры сетки и свойств, назначенных результирующей трехмерной геометрии.
	/// </summary>
	internal sealed class SolidOptions : ISolidOptions
	{
		#region Тривиальные методы
		/// <summary>
		/// Представляет параметры сетки и свойств, назначенных результирующей трехмерной геометрии API Revit.
		/// </summary>
		public Autodesk.Revit.DB.SolidOptions RevitSolidOptions
		{
			get;
		}
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="SolidOptions"/>.
		/// </summary>
		/// <param name="revitSolidOptions">Параметры сетки и свойств, назначенных результирующей трехмерной геометрии API Revit.</param>
		public SolidOptions
			(
				Autodesk.Revit.DB.SolidOptions revitSolidOptions
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(revitSolidOptions, nameof(revitSolidOptions));
			// The host options are kept as given and handed unchanged to every
			// GeometryCreationUtilities call that uses this wrapper.
			RevitSolidOptions = revitSolidOptions;
		}
		#endregion
	}
}
