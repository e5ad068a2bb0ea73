/*
 * Attaches a read-only block of heating-device calculation results to the DWG view of a heating
 * device. The values are stored as UGO properties and exposed both in the property list and as a
 * tooltip. Every displayed property uses the ExtensionIsVisible filter, and the tooltip checks
 * IsVisible directly, so that one flag governs both outputs. The class holds no calculation logic
 * of its own: all its values are plain auto-properties that other code assigns.
 */
using System;
using Prisarix.Acad;
using static Prisarix.Heating.Nets.Calc.Extensions.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using JetBrains.Annotations;
using Prisarix.Acad.Module;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Heating.Nets.Calc.Extensions
{
	/// <summary>
	///     Расширение для ДВГ-вида отображения отопительного прибора
	/// </summary>
	[ObjectExtension( typeof( HeatingDeviceModelDwgView ), ApplicationTypeEnum.Cad )]
	[UgoType( 6526, Text = PlatformLocalizationDictionary.Параметры, Version = Version )]
	public sealed class HeatingDeviceModelDwgViewExtension :
		AcadData,
		ITooltipProvider,
		IHeatingCalcDwgViewExtension
	{
		/// <summary>
		/// Passed as the Version of the UgoType attribute together with type id 6526.
		/// </summary>
		public const int Version = 9;

		public HeatingDeviceModelDwgViewExtension( IAcadNet net )
			: base( net )
		{
		}

		/// <summary>
		/// Each value property below is marked ReadOnly in the grid and tagged UgoProperty;
		/// PropertyOrder places it within its category.
		/// </summary>
		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.НомерОтопительногоПрибора,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 90 )]
		public int Number { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = CaeProjectLocalizationDictionary.НазваниеПомещения,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 95 )]
		public string RoomName { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.ТепловаяНагрузкаПрибораВт,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 100 )]
		public double Heat { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.РасходТеплоносителяGУчКгЧ,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 105 )]
		public double CoolantFlow { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.ТемператураНаВходеВПрибор,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 110 )]
		public double InTemperature { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.ТемператураВоздухаВПомещении,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 115 )]
		public double AirTemperature { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.СредняяТемператураВодыВПриборе,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 120 )]
		public double AverageTemperature { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.ТемпературныйНапор,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 130 )]
		public double HeatLoad { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.ПлотностьТепловогоПотока,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 140 )]
		public double HeatFlowDensity { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.ТребуемаяТепловаяНагрузкаПрибораВт,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 150 )]
		public double RealHeat { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.РасчетнаяНаружнаяПлощадьПрибораМ_2,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 160 )]
		public double CalculatedArea { get; set; }

		/// <summary>
		/// The order value 140 is also used by HeatFlowDensity, but the two sit in different
		/// categories, Параметры here and Описание there.
		/// </summary>
		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = PipingDBLocalizationDictionary.CoefficientOfLocalResistance,
			Category = PlatformLocalizationDictionary.Параметры,
			ReadOnly = true )]
		[PropertyOrder( 140 )]
		public double LocalResistanceCoefficient { get; set; }

		/// <summary>
		/// This is the only property that sets a Description, and it reuses the Описание key as
		/// that text.
		/// </summary>
		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = PipingDBLocalizationDictionary.Объём,
			Description = PlatformLocalizationDictionary.Описание,
			Category = PlatformLocalizationDictionary.Параметры,
			ReadOnly = true )]
		[PropertyOrder( 165 )]
		public double Volume { get; set; }

		[UgoProperty]
		[DynamicPropertyFilter( typeof( ExtensionIsVisible ) )]
		[Property( Text = Localization.HtNetsLocalizationDictionary.РазмерКоличествоСекций,
			Category = PlatformLocalizationDictionary.Описание,
			ReadOnly = true )]
		[PropertyOrder( 170 )]
		public double CalculatedSize { get; set; }

		// ReSharper disable once UnusedAutoPropertyAccessor.Global
		[Property( Visible = false )]
		[UgoProperty]
		// ReSharper disable once MemberCanBePrivate.Global
		public bool IsVisible { get; set; }

		/// <summary>
		/// Builds seven "name: value" lines in a fixed order: Number, RoomName, Heat,
		/// InTemperature, HeatLoad, CalculatedArea, CalculatedSize. The other properties appear
		/// only in the property list.
		/// </summary>
		protected override string GetTooltipString()
		{
			// A hidden extension returns an empty string rather than null, so callers receive
			// blank text without needing a null check.
			if ( IsVisible == false )
			{
				return string.Empty;
			}

			var message = new System.Text.StringBuilder();
			// AppendFormat without a format provider uses the current culture, so a Heat of 1250.5
			// can render as 1250,5 under a culture that uses a comma for decimals.
			message.AppendFormat( "{0}: {1}",
					HtNetsLocalizationDictionary.НомерОтопительногоПрибора.GetLocalizedString(),
					Number )
				.AppendLine();
			message.AppendFormat( "{0}: {1}", CaeProjectLocalizationDictionary.НазваниеПомещения.GetLocalizedString(), RoomName )
				.AppendLine();
			message.AppendFormat( "{0}: {1}", HtNetsLocalizationDictionary.ТепловаяНагрузкаПрибораВт.GetLocalizedString(), Heat )
				.AppendLine();
			message.AppendFormat( "{0}: {1}",
					HtNetsLocalizationDictionary.ТемператураНаВходеВПрибор.GetLocalizedString(),
					InTemperature )
				.AppendLine();
			message.AppendFormat( "{0}: {1}", HtNetsLocalizationDictionary.ТемпературныйНапор.GetLocalizedString(), HeatLoad )
				.AppendLine();
			message.AppendFormat( "{0}: {1}",
					HtNetsLocalizationDictionary.РасчетнаяНаружнаяПлощадьПрибораМ_2.GetLocalizedString(),
					CalculatedArea )
				.AppendLine();
			// No AppendLine follows this last entry, so the text ends without a trailing newline.
			message.AppendFormat( "{0}: {1}",
				HtNetsLocalizationDictionary.РазмерКоличествоСекций.GetLocalizedString(),
				CalculatedSize );

			return message.ToString();
		}

		/// <summary>
		/// Public ITooltipProvider entry point that delegates to the protected override, so both
		/// routes return the same text.
		/// </summary>
		public string GetTooltip()
		{
			return GetTooltipString();
		}
	}
}
