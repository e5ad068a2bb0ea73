using System;

namespace Prisarix.Utils.Geometry
{
	/// <summary>
	/// Three rotation angles in radians in the order of <see cref="Matrix3DFactory.CreateRotationMatrix"/>:
	/// alpha about X, then beta about Y, then gamma about Z.
	/// </summary>
	[Serializable]
	public readonly struct AlphaBetaGamaRotation
	{
		private const double GimbalLockTolerance = 1e-9;

		public AlphaBetaGamaRotation(double alpha, double beta, double gamma)
		{
			Alpha = alpha;
			Beta = beta;
			Gamma = gamma;
		}

		public double Alpha { get; }

		public double Beta { get; }

		public double Gamma { get; }

		/// <summary>
		/// The angles of the rotation that turns the world axes into the given axes (unit, mutually
		/// perpendicular). Beta is in [-PI/2; PI/2]; when it is ±PI/2 the split between alpha and
		/// gamma is not unique and alpha is taken as 0.
		/// </summary>
		public static AlphaBetaGamaRotation ConvertFromAxis(Point3d.Point3d axisX, Point3d.Point3d axisY, Point3d.Point3d axisZ)
		{
			axisX = axisX.Normalize();
			axisY = axisY.Normalize();
			axisZ = axisZ.Normalize();

			// Columns of R = Rz(gamma) * Ry(beta) * Rx(alpha) are the axes, so R[2,0] = -sin(beta).
			var sinBeta = Math.Max(-1, Math.Min(1, -axisX.Z));
			var beta = Math.Asin(sinBeta);
			if (Math.Abs(Math.Cos(beta)) > GimbalLockTolerance)
			{
				var alpha = Math.Atan2(axisY.Z, axisZ.Z);
				var gamma = Math.Atan2(axisX.Y, axisX.X);
				return new AlphaBetaGamaRotation(alpha, beta, gamma);
			}

			// Gimbal lock: only alpha - gamma (beta = PI/2) or alpha + gamma (beta = -PI/2) is fixed.
			var lockedGamma = Math.Atan2(-axisY.X, axisY.Y);
			return new AlphaBetaGamaRotation(0, beta, lockedGamma);
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"α={Alpha}; β={Beta}; γ={Gamma}");
		}
	}
}
