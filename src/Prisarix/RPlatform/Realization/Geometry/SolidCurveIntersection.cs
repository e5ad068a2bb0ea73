namespace Prisarix.RPlatform.Realization.Geometry
{
	using Prisarix.RBim.RPlatform.Geometry;
	using Guard;
	using System.Collections;
	using System.Collections.Generic;
	/// <summary>
	/// Представляет пересечение тела и кривой.
	/// </summary>
	public sealed class SolidCurveIntersection : ISolidCurveIntersection
	{
		#region Поля
		/// <summary>
		/// Представляет объект API Revit.
		/// </summary>
		private readonly Autodesk.Revit.DB.SolidCurveIntersection _revitIntersection;
		#endregion
		#region Конструктор
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="SolidCurveIntersection"/>.
		/// </summary>
		/// <param name="revitIntersection">Объект API Revit.</param>
		public SolidCurveIntersection
			(
				Autodesk.Revit.DB.SolidCurveIntersection revitIntersection
			)
		{
			// The host intersection object is kept as given, and every read of Segments enumerates
			// it again.
			Guard
				.ThrowIf
					.Argument
					.IsNull(revitIntersection, nameof(revitIntersection));
			_revitIntersection = revitIntersection;
		}
		#endregion
		#region Реализация ISolidCurveIntersection
		/// <summary>
		/// Возвращает количество сегментов.
		/// </summary>
		public int SegmentCount
		{
			get
			{
				return _revitIntersection.SegmentCount;
			}
		}
		/// <summary>
		/// Возвращает набор кривых результата пересечения.
		/// </summary>
		/// <returns>Набор кривых.</returns>
		public IEnumerable<ICurve> Segments
		{
			get
			{
				// The enumeration is lazy, so the host object must still be valid when the caller
				// iterates.
				foreach(Autodesk.Revit.DB.Curve curve in _revitIntersection)
				{
					yield return new Curve(curve);
				}
			}
		}
		#endregion
	}
}
