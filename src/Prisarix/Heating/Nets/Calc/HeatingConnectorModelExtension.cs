/*
 * Holds the hydraulic calculation results for one network section and attaches them to a connector
 * drawing view. Outside code fills the values through public setters. The property grid shows them
 * read-only under the calculation-results category, and each one passes through the
 * ExtensionIsVisible dynamic filter. GetTooltip hands the tooltip request to the GetTooltipString
 * override. That override returns nothing until IsVisible is set, and otherwise builds a six-line
 * summary from a subset of the stored results.
 */
using System;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Module;
using Prisarix.CAE.Db;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.Extensions;
using static Prisarix.Heating.Nets.Calc.Extensions.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.WS.DbObjects;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Heating.Nets.Calc.Extensions.PropertyVisible;

namespace Prisarix.Heating.Nets.Calc
{
	/// <summary>
	/// Расширение соединителя, хранящее результаты расчета участка.
	/// </summary>
	[ObjectExtension(typeof(ConnectorModelDwgView), ApplicationTypeEnum.AutoCad)]
	[UgoType(6520, Text = HtNetsLocalizationDictionary.ВыводВывнутриДома, Version = HeatingConnectorModelExtension.Version)]
	public sealed class HeatingConnectorModelExtension : AcadData, IHeatingCalcTrace, ITooltipProvider,
		IHeatingCalcDwgViewExtension, IExtensionVisibilityProvider
	{
		/// <summary>
		/// The UgoType attribute on the class reads this constant, so changing the number changes
		/// the version that attribute carries.
		/// </summary>
		public const int Version = 6;

		#region Public properties.

		/// <summary>
		/// The PropertyOrder values rise in steps of 10 from 100 to 200. InTemperature uses 201 so
		/// that it sorts directly after PressureLossSum without renumbering the others.
		/// </summary>
		[PropertyOrder(100)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.НомерУчастка,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public int Section { get; set; }

		/// <summary>
		/// Every result property is marked ReadOnly, so the grid does not edit it. Only code that
		/// calls the setter can change the value.
		/// </summary>
		[PropertyOrder(110)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.ТепловаяНагрузкаУчасткаВт,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double Heat { get; set; }

		[PropertyOrder(120)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.РасходТеплоносителяGУчКгЧ,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double CoolantFlow { get; set; }

		/// <summary>
		/// Length is stored and shown in the grid, but the tooltip leaves it out.
		/// </summary>
		[PropertyOrder(130)]
		[UgoProperty]
		[Property(Text = NetsLocalizationDictionary.LengthM,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double Length { get; set; }

		[PropertyOrder(140)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.ДиаметрУчасткаd_мм,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double Diameter { get; set; }

		/// <summary>
		/// The tooltip does not include this property or any of the pressure-loss values that
		/// follow. They appear only in the property grid.
		/// </summary>
		[PropertyOrder(150)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.УдельноеCопротивлениеНаТрениеR_Па_м,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double ResistivityOfFriction { get; set; }

		[PropertyOrder(160)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.СкоростьДвиженияТеплоносителяV_М_с,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double CoolantVelocity { get; set; }

		[PropertyOrder(170)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.СуммаКоэффициентовМестныхСопротивленийНаУчастке,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double CoefficientsOfLocalResistanceSum { get; set; }

		[PropertyOrder(180)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.ПотеряДавленияНаТрениеНаУчасткеRl_Па,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double PressureLossToFriction { get; set; }

		[PropertyOrder(190)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.ПотеряДавленияНаМестныеСопротивленияZ_Па,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double PressureLossToLocalResistance { get; set; }

		[PropertyOrder(200)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.СуммарныеПотериДавления_Rl_Z_,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double PressureLossSum { get; set; }

		/// <summary>
		/// This flag is hidden from the grid and starts as false. Until something sets it to true,
		/// GetTooltipString returns an empty string.
		/// </summary>
		[Property(Visible = false)]
		[UgoProperty]
		public bool IsVisible { get; set; }

		/// <summary>
		/// This starts at -1 rather than the default 0 that the other results get. A section that
		/// never received a temperature shows -1 in both the grid and the tooltip.
		/// </summary>
		[PropertyOrder(201)]
		[UgoProperty]
		[Property(Text = HtNetsLocalizationDictionary.ТемператураНаВходе,
			Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(ExtensionIsVisible))]
		public double InTemperature { get; set; } = -1;

		/// <summary>
		/// Pipe has no display attributes, unlike the other public properties, and no code in this
		/// class reads it.
		/// </summary>
		public IDbPipe Pipe { get; set; }
		#endregion Public properties.

		#region Constructor.

		/// <summary>
		/// Конструктор.
		/// </summary>
		public HeatingConnectorModelExtension(IAcadNet net) : base(net)
		{
		}

		#endregion Constructor.

		#region Protected methods.

		/// <summary>
		/// Each line is written as "label: value", with the label localised through
		/// GetLocalizedString. The values use AppendFormat's default double formatting.
		/// </summary>
		protected override string GetTooltipString()
		{
			// Если отрисовку запретили.
			if (!IsVisible) return string.Empty;

			var sb = new StringBuilder();
			// Every line except the last ends with AppendLine, so the returned text has no
			// trailing newline.
			sb.AppendFormat("{0}: {1}", HtNetsLocalizationDictionary.НомерУчастка.GetLocalizedString(), Section).AppendLine();
			sb.AppendFormat("{0}: {1}", HtNetsLocalizationDictionary.ТепловаяНагрузкаУчасткаВт.GetLocalizedString(), Heat).AppendLine();
			sb.AppendFormat("{0}: {1}", HtNetsLocalizationDictionary.РасходТеплоносителяGУчКгЧ.GetLocalizedString(), CoolantFlow).AppendLine();
			sb.AppendFormat("{0}: {1}", HtNetsLocalizationDictionary.ДиаметрУчасткаd_мм.GetLocalizedString(), Diameter).AppendLine();
			sb.AppendFormat("{0}: {1}", HtNetsLocalizationDictionary.СкоростьДвиженияТеплоносителяV_М_с.GetLocalizedString(), CoolantVelocity).AppendLine();
			// Only the inlet temperature goes through Round(1) before formatting. The other values
			// print at full precision.
			sb.AppendFormat("{0}: {1}", HtNetsLocalizationDictionary.ТемператураНаВходе.GetLocalizedString(), InTemperature.Round(1));

			return sb.ToString();
		}
		#endregion Protected methods.

		#region ITooltipProvider impl

		/// <summary>
		/// Makes the protected GetTooltipString override available through the ITooltipProvider
		/// interface.
		/// </summary>
		public string GetTooltip()
		{
			return GetTooltipString();
		}

		#endregion ITooltipProvider impl
	}
}
