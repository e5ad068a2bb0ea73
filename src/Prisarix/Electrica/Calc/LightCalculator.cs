#region

using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.CalcObject;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;
using Prisarix.Utils;

#endregion

namespace Prisarix.Electrica.Calc
{
	/// <summary>
	///		Реализация интерфейса расчёта количества светильников
	/// </summary>
	[Component]
	public sealed class LightCalculator : IWsLightCalculator
	{
		#region Constructors

		public LightCalculator( IWsLightEtaCalc lightEtaCalc )
		{
			_pEtaCalc = lightEtaCalc;
		}

		#endregion

		#region Private fields

		/// <summary>
		///		Максимально возможное количество светильников в комнате
		/// </summary>
		private const int MaxLightingCount = 1000;

		/// <summary>
		///		Определённое пользователем количество светильников в комнате
		/// </summary>
		private int _defLtNum;

		/// <summary>
		///		Определённое пользователем значение КПД светильника для комнаты
		/// </summary>
		private double _defEta;

		/// <summary>
		///		Определённое пользователем значение индекса помещения
		/// </summary>
		private double _defRoomIdx;

		/// <summary>
		///		Использовать переменную _defEta или рассчитывать Eta
		/// </summary>
		private bool _isUseEta;

		/// <summary>
		///		Сервис для рассчета Eta по значению roomIdx
		/// </summary>
		private readonly IWsLightEtaCalc _pEtaCalc;

		/// <summary>
		///		Использовать переменную _defLtNum или рассчитывать LtNumeber
		/// </summary>
		private bool _isUseLtNum;

		/// <summary>
		///		Ссылка на переменную для передачи выходных параметров функции getNearestPoint
		/// </summary>
		private WlPoint5D _outPnt;

		/// <summary>
		///		Ссылка на переменную для передачи входных параметров функции getNearestPoint
		/// </summary>
		private readonly WlPoint5D _inPnt = new WlPoint5D();

		#endregion

		#region Properties

		/// <summary>
		///		Cписок типов светильников
		/// </summary>
		public List<IDataObject> LightingList { get; set; }

		#endregion
		#region Implementation of IWsLightCalculator

		/// <summary>
		/// Recomputes every luminaire type for every room rectangle, and also builds one per-type
		/// total in rData.TotalCalcList. Rectangles with no height set are skipped, after the user
		/// has been warned.
		/// </summary>
		ErrCode IWsLightCalculator.GetLightingNumbers( ElLumRoomData rData )
		{
			rData.ClearCalculationInfo( );

			if ( rData.LumRoomData.ReqLux < 0 )
			{
				CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьТребуемуюОсвещенностьКомнаты_.GetLocalizedString( ) );
				return ErrCode.eInvalidInput;
			}

			// LightingList must be set before this call; an empty list yields eNotFound without a
			// calculation.
			List<IDataObject> calcItemList = LightingList;
			if ( calcItemList.Count == 0 )
				return ErrCode.eNotFound;

			// Loads the ceiling, wall and surface reflectances into the shared lookup point, so it
			// must run before any eta lookup.
			InitCalculation( rData );

			foreach ( IDataObject calcItem in calcItemList )
			{
				CwCalculationResult resList = CreateCalculationResult( calcItem );
				foreach ( CwRoomRectData cur in rData.RectList )
				{
					CwCalculationResult res = CalculateRect( calcItem, rData, cur );
					if ( res == null )
						continue;

					resList.LightingNumber += res.LightingNumber;
					// The total keeps the lowest lux of any rectangle, which is the worst-lit part
					// of the room. A total still at zero is treated as unset and takes the first
					// value, so a real zero lux is overwritten by the next rectangle.
					if ( resList.ActLux > res.ActLux || resList.ActLux.EqualsWithEpsilon( 0, 0.00001 ) )
						resList.ActLux = res.ActLux;

					cur.CalcList.Add( res );
					resList.ErrorList.AddRange( res.ErrorList );
				}

				rData.TotalCalcList.Add( resList );
			}
			return ErrCode.sOK;
		}

		/// <summary>
		/// Same as the room-wide overload, but only for one rectangle, and no per-type total is
		/// built.
		/// </summary>
		ErrCode IWsLightCalculator.GetLightingNumbers( ElLumRoomData roomData, CwRoomRectData rectData )
		{
			roomData.ClearCalculationInfo( rectData );
			if ( roomData.LumRoomData.ReqLux < 0 )
			{
				CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьТребуемуюОсвещенностьКомнаты_.GetLocalizedString( ) );
				return ErrCode.eInvalidInput;
			}

			List<IDataObject> calcItemList = LightingList;
			if ( calcItemList.Count == 0 )
				return ErrCode.eNotFound;

			InitCalculation( roomData );

			foreach ( IDataObject calcItem in calcItemList )
			{
				CwCalculationResult res = CalculateRect( calcItem, roomData, rectData );
				if ( res != null )
					rectData.CalcList.Add( res );
			}

			return ErrCode.sOK;
		}

		/// <summary>
		/// Returns null when the height is unset, so callers must skip the rectangle instead of
		/// adding an empty result.
		/// </summary>
		private CwCalculationResult CalculateRect( IDataObject lighting, ElLumRoomData rData, CwRoomRectData rect )
		{
			var calcRes = CreateCalculationResult( lighting );

			// Высота должна быть заполнена
			if ( rect.Height <= 0 )
			{
				CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьВысотуКомнаты_.GetLocalizedString( ) );
				return null;
			}

			// Eta has to be known before the count and lux, because both divide or multiply by it.
			СalcRoomIndexAndEta( calcRes, rect );
			CalcLtNumAndLux( calcRes, rData, rect );
			return calcRes;
		}

		/// <summary>
		///		Определить максимальное количество светильников, которое можно использовать при расчёте освещённости для заданной комнаты 
		/// </summary>
		/// <param name="rData">Указатель на данные о параметрах помещения</param>
		/// <param name="rectData">Прямоугольный блок комнаты</param>
		/// <param name="lightNum">Количество светильников, которое необходимо использовать в расчёте</param>
		ErrCode IWsLightCalculator.GetLightingNumbers( ElLumRoomData rData, CwRoomRectData rectData, int lightNum )
		{
			rData.ClearCalculationInfo( rectData );
			// Высота должна быть заполнена
			if ( rectData.Height <= 0 )
			{
				CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьВысотуКомнаты_.GetLocalizedString( ) );
				return ErrCode.eInvalidInput;
			}

			List<IDataObject> calcItemList = LightingList;
			if ( calcItemList.Count == 0 )
				return ErrCode.eNotFound;

			// Forces the caller's count for every type. It is reset at the end, but an exception
			// in between leaves it set for the next call.
			_isUseLtNum = true;
			_defLtNum = lightNum;

			InitCalculation( rData );

			foreach ( IDataObject calcItem in calcItemList )
			{
				CwCalculationResult resList = CreateCalculationResult( calcItem );

				СalcRoomIndexAndEta( resList, rectData );
				CalcLtNumAndLux( resList, rData, rectData );
				rectData.CalcList.Add( resList );
			}
			_isUseLtNum = false;
			return ErrCode.sOK;
		}

		/// <summary>
		///		Определить освещённость для заданной комнаты и выбранного количества светильников
		/// </summary>
		/// <param name="rData">Указатель на данные о параметрах помещения</param>
		/// <param name="rectData">Прямоугольный блок комнаты</param>
		/// <param name="calcRes">Результаты расчёта</param>
		/// <param name="isEta">
		///		<ul>
		///			<li>true - КПД светильника для заданной комнаты было определено пользователем</li>
		///			<li>false - КПД светильника необходимо рассчитывать</li>
		///		</ul>
		/// </param>
		ErrCode IWsLightCalculator.GetLightingNumbers( ElLumRoomData rData, CwRoomRectData rectData, CwCalculationResult calcRes, bool isEta )
		{
			// The user's eta and room index replace the computed ones only for this call. The
			// finally block restores computed mode even on an early return.
			_isUseEta = isEta;
			_isUseLtNum = true;
			_defLtNum = calcRes.LightingNumber;
			try
			{
				if ( _isUseEta )
				{
					_defRoomIdx = calcRes.RoomIdx;
					_defEta = calcRes.Eta;
				}
				if ( rData.LumRoomData.ReqLux < 0 )
				{
					CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьТребуемуюОсвещенностьКомнаты_.GetLocalizedString( ) );
					return ErrCode.eInvalidInput;
				}

				// The list always holds exactly one item, so the eNotFound branch never fires.
				var calcItemList = new List<IDataObject>( ) { calcRes.LightingDataObject };
				if ( calcItemList.Count == 0 )
					return ErrCode.eNotFound;

				InitCalculation( rData );


				foreach ( IDataObject calcItem in calcItemList )
				{
					CwCalculationResult resList = CreateCalculationResult( calcItem );
					// Высота должна быть заполнена
					if ( rectData.Height <= 0 )
					{
						CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьВысотуКомнаты_.GetLocalizedString( ) );
						return ErrCode.eInvalidInput;
					}

					СalcRoomIndexAndEta( resList, rectData );
					CalcLtNumAndLux( resList, rData, rectData );
					// Only the lux is copied back; the count and eta in calcRes stay as the caller
					// passed them.
					calcRes.ActLux = resList.ActLux;
				}
			}
			finally
			{
				_isUseEta = false;
				_isUseLtNum = false;
			}
			return ErrCode.sOK;
		}

		/// <summary>
		///		Определить освещённость для заданной комнаты, типа светильника и количества светильников
		/// </summary>
		/// <param name="rData">Указатель на данные о параметрах помещения</param>
		/// <param name="rectData">Прямоугольный блок комнаты</param>
		/// <param name="calcRes">Результаты расчёта</param>
		ErrCode IWsLightCalculator.GetLuxByLightingId( ElLumRoomData rData, CwRoomRectData rectData, CwCalculationResult calcRes )
		{
			// Высота должна быть заполнена
			if ( rectData.Height <= 0 )
			{
				CwPlatform.ResolveNotNull<IMessageBox>( ).Show( ElectricaCalcLocalizationDictionary.НеобходимоУстановитьВысотуКомнаты_.GetLocalizedString( ) );
				return ErrCode.eInvalidInput;
			}

			// Unlike the other entry points, this one does not check ReqLux. It overwrites the
			// RoomIdx, Eta and ActLux of calcRes in place.
			InitCalculation( rData );

			_isUseLtNum = true;
			_defLtNum = calcRes.LightingNumber;

			СalcRoomIndexAndEta( calcRes, rectData );
			CalcLtNumAndLux( calcRes, rData, rectData );
			_isUseLtNum = false;

			return ErrCode.sOK;
		}

		#endregion

		#region Private methods

		/// <summary>
		///		Инициализация расчёта
		/// </summary>
		private void InitCalculation( ElLumRoomData rData )
		{
			// Ro1..Ro3 must match the reflectance fields of the curve records, since the eta
			// lookup measures distance across them.
			_inPnt.Ro1 = rData.LumRoomData.RoCeiling;
			_inPnt.Ro2 = rData.LumRoomData.RoWalls;
			_inPnt.Ro3 = rData.LumRoomData.RoSurface;
		}

		/// <summary>
		///		Расчёт индекса помещения и КПД светильника
		/// </summary>
		private void СalcRoomIndexAndEta( CwCalculationResult calcRes, CwRoomRectData rectData )
		{
			if ( _isUseEta )
			{
				calcRes.RoomIdx = _defRoomIdx;
				calcRes.Eta = _defEta;
			}
			else
			{
				// Room index i = A·B / (h·(A+B)). Example: 6 × 4 m with h = 2 gives 24 / 20 = 1.2.
				// A non-positive h falls back to 1 instead of dividing by zero.
				calcRes.RoomIdx = rectData.DistanceBetwenWSandLighting > 0
					? ( rectData.A * rectData.B ) / ( rectData.DistanceBetwenWSandLighting * ( rectData.A + rectData.B ) )
					: 1;
			}

			// index room may be more than 5 in point of fact but, to calculate eta right, he must be restricted by value at 5
			if ( calcRes.RoomIdx > 5 )
			{
				string mess = ElectricaCalcLocalizationDictionary.ДляСветильникаИндексКомнатыСУчётомВысотыПодвесаСветильникаПревышает5_0_ДалееСистемаБудетИспользоватьЗначение5_0.GetLocalizedString( );
				calcRes.ErrorList.Add( mess );
				calcRes.RoomIdx = 5;
			}

			// A curve with no matching point leaves _outPnt from the previous call, so a stale eta
			// may be used.
			if ( !_isUseEta )
			{
				calcRes.Eta = 0;
				if ( calcRes.Lighting.Curve != null )
				{
					_inPnt.I = calcRes.RoomIdx;
					_pEtaCalc.getNearestPoint( calcRes.Lighting.Curve, _inPnt, out _outPnt );
					calcRes.Eta = _outPnt.Eta;
				}
			}
			// A zero eta is reported and kept at zero, which later makes both the count and the
			// lux zero rather than infinite.
			if ( calcRes.Eta <= 0 )
			{
				string mess = ElectricaCalcLocalizationDictionary.НевозможноВычислитьКоэффициентИспользованияДляУказанногоСветильника_ВозможноДляСветильникаНеУказанТипКривойСилыСвета_.GetLocalizedString( );
				calcRes.ErrorList.Add( mess );
				calcRes.Eta = 0;
			}
		}

		/// <summary>
		///		Расчет количества светильников и освещённости комнаты
		/// </summary>
		/// <param name="calcRes">Результаты расчета</param>
		/// <param name="rData">Указатель на данные о параметрах помещения</param>
		/// <param name="rectData">Прямоугольный блок комнаты</param>
		private void CalcLtNumAndLux( CwCalculationResult calcRes, IElLumRoomData rData, CwRoomRectData rectData )
		{
			// Световой поток всех ламп в светильнике
			double ltFlux = calcRes.Lighting.TotalFlux( false );
			// Only standard curves have their flux reduced by Efficiency.
			if ( calcRes.Lighting.Curve != null && calcRes.Lighting.Curve.IsStandart )
				ltFlux *= calcRes.Lighting.Efficiency;

			// Without flux, both the count and the lux are zeroed and no warning is added.
			if ( ltFlux <= 0d )
			{
				calcRes.LightingNumber = 0;
				calcRes.ActLux = 0;
				return;
			}

			// Количество светильников
			if ( _isUseLtNum )
				calcRes.LightingNumber = _defLtNum;
			else if ( calcRes.Eta > 0 )
			{
				// N = 100·E·S·K / (η·Φ), with η in percent. Example: 300 lx, 20 m², K = 1.5, η =
				// 50, Φ = 3000 gives 9000 / 150000·100 = 6, rounded up and capped at 1000.
				double ltNum = ( 100.0 * rData.LumRoomData.ReqLux * rectData.RoomS_M * rData.LumRoomData.SafeCoefK ) / ( calcRes.Eta * ltFlux );
				calcRes.LightingNumber = Math.Min( MaxLightingCount, ( int ) Math.Ceiling( ltNum ) );
			}
			else
				calcRes.LightingNumber = 0;

			// Освещенность
			if ( calcRes.Eta > 0 )
				calcRes.ActLux = ( calcRes.LightingNumber * calcRes.Eta * ltFlux ) / ( 100.0 * rectData.RoomS_M * rData.LumRoomData.SafeCoefK );
			else
				calcRes.ActLux = 0;
		}

		private CwCalculationResult CreateCalculationResult( IDataObject lighting )
		{
			return new CwCalculationResult
			{
				LightingDataObject = lighting
			};
		}

		#endregion
	}
}
