namespace Prisarix.RPlatform.Realization.Geometry
{
	using RBim.RPlatform.General;
	using RBim.RPlatform.Geometry;
	using Guard;
	using Realization.Extensions;
	/// <summary>
	/// Представляет фабрику инициализации примитивов трехмерной модели. 
	/// </summary>
	internal sealed class SolidOptionsFactory : ISolidOptionsFactory
	{
		#region Методы
		/// <summary>
		/// Создает параметры геометрии.
		/// </summary>
		/// <param name="materialId">Id материала, назначенного создаваемой геометрии.</param>
		/// <param name="graphicsStyleId">ID определения стиля графики, который будет назначен всем граням и ребрам создаваемой геометрии.</param>
		/// <returns>Созданные параметры.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="materialId"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="graphicsStyleId"/> пустой.</exception>
		public ISolidOptions Create
			(
				RevitElementId materialId,
				RevitElementId graphicsStyleId
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(materialId, nameof(materialId));
			Guard
				.ThrowIf
					.Argument
					.IsNull(graphicsStyleId, nameof(graphicsStyleId));
			// Both ids are converted to host ids, and the options carry that material and graphics
			// style into the created solids.
			return new SolidOptions(new Autodesk.Revit.DB.SolidOptions(materialId.ToRevitId(), graphicsStyleId.ToRevitId()));
		}
		#endregion
	}
}
