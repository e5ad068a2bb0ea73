/*
 * Holds one row of the heating-device heat table as strings. The constructor copies a calculated
 * device's values and formats the numbers with DoubleParser.ToString. The attributes on the class
 * and its properties tie each property to a column with a localized caption and category.
 * HeatingDevicesHeatUpdateCmd makes one record per device, and a header record per network through
 * the parameterless constructor, then hands the list to DocBuilder.
 */
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.AddIn.Report.Hydralic;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;

namespace Prisarix.Heating.AddIn.Report.Heat.HeatingDevicesHeatReport
{
	/// <summary>
	/// The table attribute makes this class a row type for the schema built in
	/// HeatingDevicesHeatReport.CreateSchema, which registers HeatingDevicesHeatTableAttribute.
	/// </summary>
	[HeatingDevicesHeatTable(Text = HtAddinLocalizationDictionary.ЗаписьТепловогоОтчетаОтопления)]
	public sealed class HeatingDevicesHeatRecord
	{
		/// <summary>
		/// Leaves every property null; the update command uses it for network header rows and fills
		/// only Number and Label.
		/// </summary>
		public HeatingDevicesHeatRecord()
		{
		}
		/// <summary>
		/// Every value is turned into text here, so the record holds no numbers, and later changes
		/// to calcDevice do not reach the row.
		/// </summary>
		public HeatingDevicesHeatRecord(IHeatingCalcDeviceModelObject calcDevice)
		{
			// The update command sorts devices by this Number before building records, so rows
			// appear in Number order.
			Number = calcDevice.Number.ToString();
			// Heat, LocalResistanceCoefficient and AirTemperature are formatted without a Round
			// call, unlike the values below.
			Heat = DoubleParser.ToString(calcDevice.Heat);
			LocalResistanceCoefficient = DoubleParser.ToString(calcDevice.LocalResistanceCoefficient);
			// The Round argument differs by column: 2 for flow, area and size, 1 for temperatures
			// and heat load, and 0 for real heat and flow density. Rounding happens before
			// DoubleParser formats the value.
			CoolantFlow = DoubleParser.ToString(calcDevice.CoolantFlow.Round(2));
			AverageTemperature = DoubleParser.ToString(calcDevice.AverageTemperature.Round(1));
			AirTemperature = DoubleParser.ToString(calcDevice.AirTemperature);
			InTemperature = DoubleParser.ToString(calcDevice.InTemperature.Round(1));
			HeatLoad = DoubleParser.ToString(calcDevice.HeatLoad.Round(1));
			RealHeat = DoubleParser.ToString(calcDevice.RealHeat.Round(0));
			HeatFlowDensity = DoubleParser.ToString(calcDevice.HeatFlowDensity.Round(0));
			CalculatedArea = DoubleParser.ToString(calcDevice.CalculatedArea.Round(2));
			CalculatedSize = DoubleParser.ToString(calcDevice.CalculatedSize.Round(2));
			// The text fields are copied as they are, so a null value on the device stays null in
			// the row.
			SizeUnit = calcDevice.SizeUnit;
			DeviceName = calcDevice.DeviceName;
			RoomName = calcDevice.RoomName;
			Label = calcDevice.Label;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.Номер, Category = PlatformLocalizationDictionary.Общие)]
		public string Number
		{
			get;
			set;
		}

		/// <summary>
		/// Label is the only column filed under the Схема category; header rows also write the
		/// network header here.
		/// </summary>
		[HeatingDevicesHeatTableField(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Схема)]
		public string Label
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = CaeProjectLocalizationDictionary.ИмяПомещения, Category = PlatformLocalizationDictionary.Общие)]
		public string RoomName
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.ТепловаяМощность, Category = PlatformLocalizationDictionary.Общие)]
		public string Heat
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.РасходТеплоносителя, Category = PlatformLocalizationDictionary.Общие)]
		public string CoolantFlow
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.ТемператураВоздуха, Category = PlatformLocalizationDictionary.Общие)]
		public string AirTemperature
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.ТемператураПодачи, Category = PlatformLocalizationDictionary.Общие)]
		public string InTemperature
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.СредняяТемпература, Category = PlatformLocalizationDictionary.Общие)]
		public string AverageTemperature
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.ТеплопотребностьПомещения, Category = PlatformLocalizationDictionary.Общие)]
		public string HeatLoad
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.ПлотностьТепловогоПотока, Category = PlatformLocalizationDictionary.Общие)]
		public string HeatFlowDensity
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.ТеплоотдачаПрибора, Category = PlatformLocalizationDictionary.Общие)]
		public string RealHeat
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.РасчетнаяПлощадь, Category = PlatformLocalizationDictionary.Общие)]
		public string CalculatedArea
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.РасчетныйРазмер, Category = PlatformLocalizationDictionary.Общие)]
		public string CalculatedSize
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.РасчетныйРазмер, Category = PlatformLocalizationDictionary.Общие)]
		public string SizeUnit
		{
			get;
			set;
		}

		[HeatingDevicesHeatTableField(Text = HtNetsLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Общие)]
		public string DeviceName
		{
			get;
			set;
		}

		/// <summary>
		/// This column sits in the Гидравлика category, unlike the Общие columns above.
		/// </summary>
		[HeatingDevicesHeatTableField(Text = PipingDBLocalizationDictionary.КоэффициентМестногоСопротивленияСекции, Category = PlatformLocalizationDictionary.Гидравлика)]
		public string LocalResistanceCoefficient
		{
			get;
			set;
		}
	}
}
