namespace Prisarix.RPlatform.Realization.Geometry
{
	using RBim.RPlatform.General;
	using RBim.RPlatform.Geometry;
	using Guard;
	using General;
	using RBim.RPlatform.Types.Mechanical;
	using Realization.Types.Mechanical;
	/// <summary>
	/// Представляет калькулятор геометрии пространственных элементов.
	/// </summary>
	internal sealed class SpatialElementGeometryCalculator : ISpatialElementGeometryCalculator
	{
		#region Поля
		/// <summary>
		/// Калькулятор геометрии пространственных элементов API Revit.
		/// </summary>
		private readonly Autodesk.Revit.DB.SpatialElementGeometryCalculator _calculator;
		#endregion
		#region Инициализация
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="SpatialElementGeometryCalculator"/>.
		/// </summary>
		/// <param name="document">Open document class.</param>
		/// <exception cref="T:Prisarix.Guard.ParameterNullException">Параметр <paramref name="document"/> пустой.</exception>
		public SpatialElementGeometryCalculator
			(
				IRevitDocument document
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(document, nameof(document));
			// The calculator is bound to this one document for its whole lifetime, so spaces from
			// other documents must use their own instance.
			_calculator = new Autodesk.Revit.DB.SpatialElementGeometryCalculator(((RevitDocument)document).Document);
		}
		#endregion
		#region Методы
		/// <summary>
		/// Получить геометрический результат заданного пространственного элемента. Это возвращает {SpatialElementGeometryResults}, представляющий результат расчета. Возвращает null в случае недействительного расчета.
		/// </summary>
		/// <param name="space">Помещение или Зона.</param>
		/// <returns>SpatialElementGeometryResults или null.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="space"/> пустой.</exception>
		public ISpatialElementGeometryResult GetSpatialElementGeometryResult
			(
				ISpace space
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(space, nameof(space));
			// Every exception from the host calculation, including an invalid space, is turned
			// into a null result, so callers must check for null.
			try
			{
				return
					new SpatialElementGeometryResult(
						_calculator
							.CalculateSpatialElementGeometry(((Space)space).RevitSpace));
			}
			catch
			{
				return null;
			}
		}
		#endregion
	}
}
