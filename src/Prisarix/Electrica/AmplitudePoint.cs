using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica
{
	/// <summary>
	/// Точка, учитывавемая при расчете распространения сигнала в здании.
	/// Хранит информацию об амплитуде, определяемой на этом Point-е
	/// </summary>
	public sealed class AmplitudePoint
	{

		#region === AmplitudePoint(point, amplitude) ===========================
		public AmplitudePoint(Point3d point, double amplitude)
		{
			Point   = point;
			// The amplitude passed in is only the direct part; Erefl starts at 0, so Amplitude
			// equals it until Erefl is set, e.g. 0.8 direct plus 0.1 reflected gives 0.9.
			Edirect = amplitude;
		}
		#endregion
		#region === Point ======================================================
		/// <summary>
		/// Координаты точки на схеме
		/// </summary>
		public Point3d Point { get; set; }
		#endregion
		#region === Amplitude ==================================================
		/// <summary>
		/// Результирующая амплитуда в точке на схеме
		/// </summary>
		public double Amplitude { get { return Edirect + Erefl;} }
		#endregion
		#region === Edirect ====================================================
		/// <summary>
		/// Амплитуда в точке, определенная от цепи
		/// </summary>
		public double Edirect { get; set; }
		#endregion
		#region === Erefl ======================================================
		/// <summary>
		/// Амплитуда в точке, определенная от стен
		/// </summary> 
		public double Erefl { get; set; }
		#endregion
		#region === IsObstacle  ================================================
		/// <summary>
		/// Признак того, что в этой точке есть преграда
		/// </summary>
		public bool IsObstacle { get; set; } 
		#endregion
	}
}
