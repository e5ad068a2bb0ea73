namespace Prisarix.RPlatform.Realization.Geometry
{
	using RBim.RPlatform.Geometry;
	using Guard;
	/// <summary>
	/// Представляет класс расширений {SolidUtils} над классом Solid в ревите.
	/// </summary>
	public sealed class SolidUtils : ISolidUtils
	{
		#region Методы
		/// <summary>
		/// Создает трансформированную копию тела.
		/// </summary>
		/// <param name="solid">Трансформируемая твердотельная геометрия.</param>
		/// <param name="transform">Матрица трансформации.</param>
		/// <returns>Трансформированная твердотельная геометрия.</returns>
		/// <exception cref="ParameterNullException">Параметр <paramref name="solid"/> пустой.</exception>
		/// <exception cref="ParameterNullException">Параметр <paramref name="transform"/> пустой.</exception>
		public ISolid CreateTransformed
			(
				ISolid solid,
				ITransform transform
			)
		{
			Guard
				.ThrowIf
					.Argument
					.IsNull(solid, nameof(solid));
			Guard
				.ThrowIf
					.Argument
					.IsNull(transform, nameof(transform));
			// The host returns a new transformed copy, and the input solid is left unchanged. Both
			// arguments must be this layer's types or the casts throw.
			return new Solid(Autodesk.Revit.DB.SolidUtils.CreateTransformed(((Solid)solid).RevitSolid, ((Transform)transform).RevitTransform));
		}
		#endregion
	}
}
