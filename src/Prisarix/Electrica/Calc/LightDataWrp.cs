/*
 * Holds one set of lighting results for a property grid. The constructor stores the light counts
 * as given and rounds both illuminances to two decimals, while the row counts and spacings are
 * read from an attached LightCoordCalcParams. PropertyOrder places the read-only results (100 to
 * 104) before the calculation group (200 to 204).
 */
#region

using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

#endregion

namespace Prisarix.Electrica.Calc
{
	internal class LightDataWrp
	{
		public LightDataWrp( double calculatedLightCount, double actualLightCount, double roomIllumination, double actIlumination )
		{
			CalculatedLightCount = calculatedLightCount;
			ActualLightCount = actualLightCount;
			RoomIllumination = Math.Round( roomIllumination, 2 );
			ActIlumination = Math.Round( actIlumination, 2 );
		}

		#region Properties Calculation

		/// <summary>
		/// InstallationHeight is the only property here without ReadOnly, and the constructor does
		/// not set it, so it stays 0 until assigned.
		/// </summary>
		[PropertyOrder( 200 )]
		[Property( Text = WireCommonLocalizationDictionary.ВысотаУстановкиСветильника_Мм, Category = ElsLocalizationDictionary.Расчёт )]
		public double InstallationHeight { get; set; }

		[PropertyOrder( 100 )]
		[Property( Text = ElsLocalizationDictionary.РассчитанноеКоличествоСветильников, Category = ElsLocalizationDictionary.Результат, ReadOnly = true )]
		public double CalculatedLightCount { get; set; }

		[PropertyOrder( 101 )]
		[Property( Text = ElsLocalizationDictionary.ОсвещенностьКомнаты_Лк, Category = ElsLocalizationDictionary.Результат, ReadOnly = true )]
		public double RoomIllumination { get; set; }

		[PropertyOrder( 103 )]
		[Property( Text = ElsLocalizationDictionary.ФактическоеКоличествоСветильников, Category = ElsLocalizationDictionary.Результат, ReadOnly = true )]
		public double ActualLightCount { get; set; }

		[PropertyOrder( 104 )]
		[Property( Text = ElsLocalizationDictionary.ОсвещенностьКомнатыФактическаяЛк, Category = ElsLocalizationDictionary.Результат, ReadOnly = true )]
		public double ActIlumination { get; set; }

		/// <summary>
		/// This property has no Property attribute of its own; the four properties below derive
		/// from it, show 0 while it is null and reflect any newly assigned instance.
		/// </summary>
		public LightCoordCalcParams LightCoordCalcParams { get; set; }

		[PropertyOrder( 201 )]
		[Property( Text = ElectricaCalcLocalizationDictionary.КоличествоРядовВдольОсиX_О_е_, Category = ElsLocalizationDictionary.Расчёт, ReadOnly = true )]
		public double XRows => LightCoordCalcParams?.XRows ?? 0;

		[PropertyOrder( 202 )]
		[Property( Text = ElectricaCalcLocalizationDictionary.КоличествоРядовВдольОсиY_О_е_, Category = ElsLocalizationDictionary.Расчёт, ReadOnly = true )]
		public double YRows => LightCoordCalcParams?.YRows ?? 0;

		[PropertyOrder( 203 )]
		[Property( Text = ElectricaCalcLocalizationDictionary.ШагРасстановкиСветильниковПоОсиХ_Мм, Category = ElsLocalizationDictionary.Расчёт, ReadOnly = true )]
		public double XStep => LightCoordCalcParams == null ? 0 : Math.Round( LightCoordCalcParams.XStep );

		[PropertyOrder( 204 )]
		[Property( Text = ElectricaCalcLocalizationDictionary.ШагРасстановкиСветильниковПоОсиY_Мм, Category = ElsLocalizationDictionary.Расчёт, ReadOnly = true )]
		public double YStep => LightCoordCalcParams == null ? 0 : Math.Round( LightCoordCalcParams.YStep );

		#endregion
	}
}
