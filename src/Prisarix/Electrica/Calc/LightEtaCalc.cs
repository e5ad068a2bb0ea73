/*
 * Estimates a luminaire's utilization factor Eta for a given room index and three reflectances,
 * using a curve's table. Records become points, and a weighted distance finds the nearest point
 * with a room index at or below the input and the nearest at or above it. Eta is then interpolated
 * linearly between those two by room index. If only one side is found, that table point is
 * returned as is; an empty table yields eNotFound with a fresh zero point.
 */
#region

using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.Utils;

#endregion

namespace Prisarix.Electrica.Calc
{
	/// <summary>
	///		Реализация расчетов КПД
	/// </summary>
	[Component]
	public class LightEtaCalc : IWsLightEtaCalc
	{
		#region Methods

		/// <summary>
		///		Интерполяция параметров
		/// </summary>
		/// <param name="curveId">Ссылка на связанный экземпляр <see cref="LtLightCurve"/></param>
		/// <param name="inPoint">Входные параметры</param>
		/// <param name="outPoint">Выходные параметры</param>
		ErrCode IWsLightEtaCalc.getNearestPoint( LtLightCurve curveId, WlPoint5D inPoint, out WlPoint5D outPoint )
		{
			// A null curve returns the caller's own input object with its Eta overwritten to 0,
			// not a copy.
			if ( curveId == null )
			{
				outPoint = inPoint;
				outPoint.Eta = 0;
				return ErrCode.sOK;
			}
			outPoint = new WlPoint5D( );

			var pointArr = new List<WlPoint5D>( );
			foreach ( LtKccRecord r in curveId.FactorList )
			{
				// Each record is copied into a new point, so the returned points do not alias the
				// curve's records.
				var tmp = new WlPoint5D
				{
					I   = r.RoomIndex,
					Ro1 = r.ReflCoefCeiling,
					Ro2 = r.ReflCoefWall,
					Ro3 = r.ReflCoefWSurface,
					Eta = r.ActivityFactor
				};
				pointArr.Add( tmp );
			}

			var negPoint = new WlPoint5D( );
			var posPoint = new WlPoint5D( );

			ErrCode negRet = getNegativDistance( inPoint, pointArr, out negPoint );
			ErrCode posRet = getPositivDistance( inPoint, pointArr, out posPoint );

			if ( negRet != ErrCode.sOK && posRet != ErrCode.sOK )
				return ErrCode.eNotFound;

			if ( ( negRet == ErrCode.sOK ) && ( posRet != ErrCode.sOK ) )
			{
				outPoint = negPoint;
				return ErrCode.sOK;
			}

			if ( ( negRet != ErrCode.sOK ) && ( posRet == ErrCode.sOK ) )
			{
				outPoint = posPoint;
				return ErrCode.sOK;
			}

			// The interpolated Eta is written into the caller's input object, which is returned as
			// outPoint.
			outPoint = inPoint;
			return interpolatePoints( negPoint, posPoint, outPoint );
		}

		#endregion

		#region Private methods

		private ErrCode getNegativDistance( WlPoint5D inPoint, List<WlPoint5D> pointArr, out WlPoint5D negPoint )
		{
			var retVal = ErrCode.eNotFound;
			negPoint = null;

			double minNegativDist = -1;
			double curNegativDist = 0;
			for ( int i = 0; i < pointArr.Count; i++ )
			{
				// An input index equal to a table index qualifies on both sides, and the strict
				// less-than keeps the earlier of two equally close points.
				if ( inPoint.I >= pointArr[i].I )
				{
					curNegativDist = getDistance( inPoint, pointArr[i] );
					if ( minNegativDist < 0 || curNegativDist < minNegativDist )
					{
						retVal = ErrCode.sOK;
						negPoint = pointArr[i];
						minNegativDist = curNegativDist;
					}
				}
			}
			return retVal;
		}

		private double getDistance( WlPoint5D pt1, WlPoint5D pt2 )
		{
			// Squared distance in which the room-index difference is divided by 5, so an index gap
			// of 5 weighs the same as a reflectance gap of 1.
			return Math.Pow( pt1.Ro1 - pt2.Ro1, 2 ) +
				Math.Pow( pt1.Ro2 - pt2.Ro2, 2 ) +
				Math.Pow( pt1.Ro3 - pt2.Ro3, 2 ) +
				Math.Pow( ( pt1.I - pt2.I ) / 5, 2 );
		}

		private ErrCode getPositivDistance( WlPoint5D inPoint, List<WlPoint5D> pointArr, out WlPoint5D posPoint )
		{
			posPoint = null;
			ErrCode retVal = ErrCode.eNotFound;

			double minPosDist = -1;
			for ( int i = 0; i < pointArr.Count; i++ )
			{
				if ( inPoint.I <= pointArr[i].I )
				{
					double curPosDist = getDistance( inPoint, pointArr[i] );
					if ( minPosDist < 0 || curPosDist < minPosDist )
					{
						retVal = ErrCode.sOK;
						posPoint = pointArr[i];
						minPosDist = curPosDist;
					}
				}
			}
			return retVal;
		}

		/// <summary>
		///		Интерполяция параметров
		/// </summary>
		/// <param name="negPnt">Точки с отрицательным смещением</param>
		/// <param name="posPnt">Точки с положительным смещением</param>
		/// <param name="outPoint">Точка относительно которого выполнено смещение</param>
		private ErrCode interpolatePoints( WlPoint5D negPnt, WlPoint5D posPnt, WlPoint5D outPoint )
		{
			// Equal indices on both sides would divide by zero, so the lower point's Eta is used.
			if ( negPnt.I.EqualsWithEpsilon( posPnt.I, 0.00001 ) )
			{
				outPoint.Eta = negPnt.Eta;
				return ErrCode.sOK;
			}
			double dist = posPnt.I - negPnt.I;
			// Reflectances choose the neighbours, but only the room index weights them. For a
			// lower point with I 1 and Eta 40, an upper point with I 1.5 and Eta 50, and input
			// 1.2: (50 x 0.2 + 40 x 0.3) / 0.5 = 44.
			outPoint.Eta = ( posPnt.Eta * ( outPoint.I - negPnt.I ) + negPnt.Eta * ( posPnt.I - outPoint.I ) ) / dist;
			return ErrCode.sOK;
		}

		#endregion
	}
}
