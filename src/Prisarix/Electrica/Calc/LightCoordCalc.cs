/*
 * Places luminaires on a rectangular grid in an A by B room. It derives the row counts from the
 * requested number and sizes the spacing so each wall gap is a fraction p of a step, optionally
 * snapping that spacing to a ceiling-tile step. It then checks that the luminaire body fits in the
 * wall gap and emits the points. LastCalcParams is cleared on entry and set only once all points
 * exist.
 */
#region

using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

#endregion

namespace Prisarix.Electrica.Calc
{
	public class LightCoordCalcParams
	{
		public LightCoordCalcParams( int xRows, int yRows, double xStep, double yStep )
		{
			XRows = xRows;
			YRows = yRows;
			XStep = xStep;
			YStep = yStep;
		}

		public int XRows { get; }

		public int YRows { get; }

		public double XStep { get; }

		public double YStep { get; }
	}


	internal class LightCoordCalc
	{
		public LightCoordCalcParams LastCalcParams { get; private set; }

		/// <summary>
		///		Расчёт координат расположения светильников в помещении 
		/// </summary>
		/// <param name="lightNumber">Необходимое количество светильников</param>
		/// <param name="A">Ширина помещения, м</param>
		/// <param name="B">Длина помещения, м</param>
		/// <param name="P">Отношение диаметра светильника к расстоянию между светильниками
		///		<list type="bullet">
		///			<item>0.2 &lt;= P &lt;= 1 - используется заданное значение</item>
		///			<item>P = 0.4 - в случае выхода за пределы интервала (0.2..1)</item>
		///		</list>
		/// </param>
		/// <param name="actualLtNumber">Размещaемое количество светильников   </param>
		/// <param name="positions">Список координат</param>
		/// <param name="rotAngle">Угол поворота светильника</param>
		/// <param name="ltW">Ширина корпуса светильника</param>
		/// <param name="ltH">Длина корпуса светильника</param>
		/// <param name="stepOfCeilingTiles">Шаг плитки подвесного потолка</param>
		public void CalcLightingPositionInRoom(
			long lightNumber, double A, double B, double P, out int actualLtNumber, out List<Prisarix.Utils.Point3d.Point3d> positions, out double rotAngle, double ltW, double ltH,
			double stepOfCeilingTiles )
		{
			LastCalcParams = null;
			rotAngle = 0;

			double La, Lb;
			//Определим стороны комнаты
			if ( A <= B )
			{
				La = A;
				Lb = B;
			}
			else
			{
				Lb = A;
				La = B;
			}

			// g and l are each one more than the row count. For example, La 4, Lb 6 and 6
			// requested give sqrt(144 + 480) / 12 = 2.08, and adding 1.5 truncates to g = 3; then
			// l = ceil(6 / 2 + 1) = 4, giving 2 x 3 = 6. For a request of at least 1, the placed
			// count never falls below the request.
			var g = ( int ) ( 1 + ( Math.Sqrt( ( 4 * Lb * Lb ) + ( 4 * La * ( lightNumber - 1 ) * Lb ) ) / ( 2 * Lb ) ) + 0.5 );
			int l = ( int ) Math.Ceiling( lightNumber / ( double ) ( g - 1 ) + 1 );
			actualLtNumber = ( l - 1 ) * ( g - 1 );

			// g was sized for the shorter side, so swapping keeps it on the A axis when A is the
			// longer side.
			if ( A > B )
			{
				int t = g;
				g = l;
				l = t;
			}

			double p = 0.4;
			if ( P < 0.2 || P > 1 )
				p = 0.4;
			else
				p = P;

			positions = new List<Prisarix.Utils.Point3d.Point3d>( );
			double dLa = ( g == 2 ) ? A : A / ( g - 2 );
			double dLb = ( l == 2 ) ? B : B / ( l - 2 );

			// Solves (g - 2) z + 2 p z = A, so rows sit z apart with p z left at each wall. For A
			// 4, g 3 and p 0.4 this gives z = 2.22, with rows at 0.89 and 3.11.
			double z = A / ( g - 2 + ( 2 * p ) );
			double km = RoundStepToMinimalStep( z, stepOfCeilingTiles, dLa );

			double w = B / ( l - 2 + ( 2 * p ) );
			double kn = RoundStepToMinimalStep( w, stepOfCeilingTiles, dLb );

			// If neither orientation fits, the wall gaps widen to half a step and the spacing is
			// recomputed; the second check only sets rotAngle.
			if ( CheckPositionLtExtends( km, kn, ltW, ltH, p, out rotAngle ) != ErrCode.sOK )
			{
				p = 0.5;
				km = RoundStepToMinimalStep( A / ( g - 2 + ( 2 * p ) ), stepOfCeilingTiles, dLa );
				kn = RoundStepToMinimalStep( B / ( l - 2 + ( 2 * p ) ), stepOfCeilingTiles, dLb );
				CheckPositionLtExtends( km, kn, ltW, ltH, p, out rotAngle );
			}
			double rX = km * g;
			double rY = kn * l;
			double px = 0;
			double py = 0;

			if ( stepOfCeilingTiles.CompareTo( 0.0 ) == 0 )
			{
				px = -1 * ( 1 - p ) * km;
			}
			else
			{
				// With tiles the grid is centred instead, because the rows span from offset + km
				// to offset + (g - 1) km.
				px = 0.5 * ( A - ( km * g ) );
			}

			for ( int x = 0; x < ( g - 1 ); x++ )
			{
				px += ( rX / g );

				if ( stepOfCeilingTiles.CompareTo( 0.0 ) == 0 )
					py = -1 * ( 1 - p ) * kn;
				else
					py = 0.5 * ( B - ( kn * l ) );

				for ( int y = 0; y < ( l - 1 ); y++ )
				{
					py += ( rY / l );
					positions.Add( new Prisarix.Utils.Point3d.Point3d( px, py, 0 ) );
				}
			}
			LastCalcParams = new LightCoordCalcParams( g - 1, l - 1, rX / g, rY / l );
		}

		/// <summary>
		/// Round equipment step for ceil plates
		/// </summary>
		private double RoundStepToMinimalStep( double step, double minimalStep, double maxStep )
		{
			if ( minimalStep.CompareTo( 0.0 ) == 0 )
				return step;

			if ( minimalStep > step )
				return minimalStep;

			// Otherwise the step becomes the nearest tile multiple, rounding up only when that is
			// strictly closer and not above maxStep. For step 1.7 and tile 0.6, floor is 1.2 and
			// ceil is 1.8, so the result is 1.8.
			double floor = ( ( int ) ( step / minimalStep ) ) * minimalStep;
			double ceil = Math.Ceiling( step / minimalStep ) * minimalStep;
			if ( Math.Abs( step - floor ) > Math.Abs( step - ceil ) && ( ceil <= maxStep ) )
				return ceil;
			return floor;
		}

		private ErrCode CheckPositionLtExtends( double La, double Lb, double ltW, double ltH, double p, out double rotAngle )
		{
			rotAngle = 0;
			// The wall gaps La p and Lb p must hold half the body width and half its length.
			// Otherwise the body turns by pi/2 with its sides swapped, and if that also fails
			// eInvalidInput is returned with rotAngle left at pi/2.
			if ( ( La * p < ltW / 2 ) || ( Lb * p < ltH / 2 ) )
			{
				rotAngle = Math.PI / 2;
				if ( ( La * p < ( ltH / 2 ) ) || ( Lb * p < ( ltW / 2 ) ) )
					return ErrCode.eInvalidInput;
			}
			return ErrCode.sOK;
		}
	}
}
