/*
 * Stores a room contour's heat loss and air temperature, and shares that heat loss among the
 * heating devices inside the room. Heat ignores negative assignments. AirTemperature wraps the
 * persisted UgoAirTemperature and uses -1000 as the value written on reset.
 * CalcHeatForHeatingDevices subtracts the heat of devices whose IsRoomHeat is false, divides the
 * rest equally among devices whose IsRoomHeat is true, and saves each of those devices.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Common.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using SReflection = System.Reflection;
using Prisarix.Acad.Module;
using Prisarix.CAE.Db;
using Prisarix.Studio.DocCore;
using Prisarix.Kit.Reflection;

namespace Prisarix.Heating.Nets.Calc.Extensions
{
	/// <summary>
	///  Расширение расчетного данного внутрикомнатной части для помещения
	/// </summary>
	[NoteTable( Text = HtNetsLocalizationDictionary.HeatingRoomData )]
	[ObjectExtension( typeof( RoomContour ), ApplicationTypeEnum.Cad )]
	[UgoType( 6519, Text = PlatformLocalizationDictionary.Параметры, Version = Version )]
	public sealed class HeatingRoomExtension :
		AcadData,
		ITooltipProvider,
		IHeatingRoomExtension
	{
		public const int Version = 4;

		private double _heat;

		public HeatingRoomExtension( IAcadNet net )
			: base( net )
		{
			// A new room starts with the same -1000 that assigning null to AirTemperature writes,
			// so both begin in the reset state.
			UgoAirTemperature = -1000;
		}

		/// <summary>
		///  Теплопотери помещения
		/// </summary>
		[UgoProperty]
		[PropertyOrder( 110 )]
		[Property(Text = HtNetsLocalizationDictionary.ТеплопотериПомещенияВт, Category = PlatformLocalizationDictionary.Параметры)]
		[NoteField( Text = HtNetsLocalizationDictionary.ТеплопотериПомещенияВт )]
		public double Heat
		{
			get => _heat;
			set
			{
				// A negative value is dropped silently and the previous heat stays.
				if ( value >= 0 )
				{
					_heat = value;
				}
			}
		}

		/// <summary>
		/// Температура воздуха в помещении
		/// </summary>
		[PropertyOrder( 105 )]
		[Property( Text = HtNetsLocalizationDictionary.ТемператураВоздухаВПомещении,
			Category = PlatformLocalizationDictionary.Параметры,
			HasResetMenuItem = true,
			TypeConverter = typeof(AirTemperatureConverter))]
		[NoteField( Text = HtNetsLocalizationDictionary.ТемператураВоздухаВПомещении )]
		public double? AirTemperature
		{
			get
			{
				// A stored value that fails validation reads as null rather than as the raw
				// number.
				if ( AirTemperatureValidator.Validate( UgoAirTemperature ) == false )
				{
					return null;
				}

				return UgoAirTemperature;
			}
			set
			{
				// Assigning null stores -1000 in UgoAirTemperature instead of clearing a field.
				if ( value.HasValue == false )
				{
					UgoAirTemperature = -1000;
					return;
				}

				// An invalid non-null value is ignored, and the previous temperature is kept.
				if ( AirTemperatureValidator.Validate( value.Value ) == false )
				{
					return;
				}

				UgoAirTemperature = value.Value;
			}
		}

		[UgoProperty]
		public double UgoAirTemperature { get; set; } 

		/// <summary>
		/// Для каждого отопительного прибора в помещении производится расчет выходящей из него тепловой мощности
		/// </summary>
		public void CalcHeatForHeatingDevices()
		{
			// Runs only when the owning node is a RoomContour; otherwise no device is changed.
			if ( MainAcadNodeOwner is RoomContour roomContour == false )
			{
				return;
			}

			var allDevices = new System.Collections.Generic.List<HeatingReDrawableDevice>();
			allDevices.AddRange( roomContour.GetAreaObjects<HeatingReDrawableDevice>() );
			// Devices with IsRoomHeat false keep their own Heat, and that amount is reserved out
			// of the room total.
			var fixedDevicesHeat =
				allDevices.Sum( heatingDevice => heatingDevice.IsRoomHeat == false ? heatingDevice.Heat : 0 );
			
			var notFixedDevices = allDevices.Where( heatingDevice => heatingDevice.IsRoomHeat ).ToList();
			// With no IsRoomHeat devices there is nothing to assign, and this return also prevents
			// dividing by zero below.
			if (notFixedDevices.Count == 0)
			{
				return;
			}

			// Example: Heat 1000, fixed devices totalling 400, and three shared devices give
			// (1000-400)/3 = 200 each, rounded to two decimals.
			var heatForEachDevice = System.Math.Round( ( Heat - fixedDevicesHeat ) / notFixedDevices.Count, 2 );
			notFixedDevices.ForEach( device =>
			                         {
				                         // If the fixed devices exceed the room heat, the share is
				                         // negative and is clamped to 0; SaveMe persists each
				                         // device in turn.
				                         device.Heat = heatForEachDevice > 0 ? heatForEachDevice : 0;
				                         device.SaveMe();
			                         } );
		}

		protected override string GetTooltipString()
		{
			var message = new System.Text.StringBuilder();
			// The localized string serves as a composite format, with Heat filling placeholder
			// {0}.
			message.AppendFormat( HtNetsLocalizationDictionary.ТепловаяНагрузкаПрибора_0_Вт.GetLocalizedString(), Heat )
			       .AppendLine();
			return message.ToString();
		}

		public string GetTooltip()
		{
			return GetTooltipString();
		}
	}
}
