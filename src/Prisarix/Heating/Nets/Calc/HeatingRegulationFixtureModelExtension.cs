/*
 * Stores calculation results and catalogue technical data for a regulating fixture element and
 * attaches them to its drawing view. Four hidden flags decide what is shown: IsVisible,
 * AutoSelect, RegulationFixture and HasDbPressureRegulation. They feed the tooltip directly, and
 * the dynamic property filter types named by each property's attributes receive them. GetTooltip
 * passes through to GetTooltipString. That method returns nothing when IsVisible is false.
 * Otherwise it adds the diameter line when AutoSelect is set and the Kv and pressure-loss lines
 * when RegulationFixture is set. The technical limits appear only when RegulationFixture and
 * HasDbPressureRegulation are both true.
 */
using System;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Module;
using Prisarix.CAE.Db;
using Prisarix.Heating.Nets.Calc.Extensions;
using static Prisarix.Heating.Nets.Calc.Extensions.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Heating.Nets.Calc.Extensions.PropertyVisible;

namespace Prisarix.Heating.Nets.Calc
{
	/// <summary>
	/// Расширение регулирующей арматуры использующейся в расчете.
	/// </summary>
	[ObjectExtension(typeof(TbFixtureElementModelDwgView), ApplicationTypeEnum.AutoCad)]
	[UgoType(6527, Text = HtNetsLocalizationDictionary.РегулирующаяАрматураЭлемент, Version = HeatingRegulationFixtureModelExtension.Version)]
	public sealed class HeatingRegulationFixtureModelExtension : AcadData,
		IHeatingRegulationFixtureModelExtension, ITooltipProvider, IHeatingCalcDwgViewExtension, IExtensionVisibilityProvider
	{
		/// <summary>
		/// The UgoType attribute on the class reads this constant as its version value.
		/// </summary>
		public const int Version = 4;

		#region Public properties.

		/// <summary>
		/// Расчетный диаметр.
		/// </summary>
		[PropertyOrder(100)]
		[UgoProperty]
		[Property(Text = PipingCommonLocalizationDictionary.СalculatedDiameter, Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionIsAutoSelectAndIsVisible))]
		public double CalculatedDiameter { get; set; }

		/// <summary>
		/// This flag is hidden from the grid. In the tooltip it alone decides whether the
		/// calculated diameter line appears.
		/// </summary>
		[Property(Visible = false)]
		[UgoProperty]
		public bool AutoSelect { get; set; }

		/// <summary>
		/// This flag gates the four Kv and pressure-loss lines. It also gates the whole
		/// technical-data block nested inside them.
		/// </summary>
		[Property(Visible = false)]
		[UgoProperty]
		public bool RegulationFixture { get; set; }

		[PropertyOrder(110)]
		[UgoProperty]
		[Property(Text = PipingCommonLocalizationDictionary.RealKv, Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionIsRegulationFixtureAndIsVisible))]
		public double RealKv { get; set; }

		[PropertyOrder(120)]
		[UgoProperty]
		[Property(Text = PipingCommonLocalizationDictionary.CalculatedKv, Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionIsRegulationFixtureAndIsVisible))]
		public double CalculatedKv { get; set; }

		[PropertyOrder(130)]
		[UgoProperty]
		[Property(Text = PipingCommonLocalizationDictionary.RealPressureLoss, Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionIsRegulationFixtureAndIsVisible))]
		public double RealPressureLoss { get; set; }

		[PropertyOrder(140)]
		[UgoProperty]
		[Property(Text = PipingCommonLocalizationDictionary.СalculatedPressureLoss, Category = NetsLocalizationDictionary.Категория_Результаты_расчета, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionIsRegulationFixtureAndIsVisible))]
		public double CalculatedPressureLoss { get; set; }

		/// <summary>
		/// This flag is checked only inside the RegulationFixture branch. If it is true while
		/// RegulationFixture is false, the tooltip still shows no technical lines.
		/// </summary>
		[Property(Visible = false)]
		[UgoProperty]
		public bool HasDbPressureRegulation { get; set; }

		/// <summary>
		/// The technical data sits in its own category with orders 221 to 224, so it sorts after
		/// the results at 100 to 140. It also uses a filter type separate from the results.
		/// </summary>
		[Property(
			Text = PipingDBLocalizationDictionary.MinKv,
			Category = NetsLocalizationDictionary.Категория_Технические_данные, ReadOnly = true)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionTechnicalDataIsVisible))]
		[PropertyOrder(221)]
		[UgoProperty]
		public double MinKv { get; set; }

		[Property(Text = PipingDBLocalizationDictionary.MaxKv, Category = NetsLocalizationDictionary.Категория_Технические_данные, ReadOnly = true)]
		[PropertyOrder(222)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionTechnicalDataIsVisible))]
		[UgoProperty]
		public double MaxKv { get; set; }

		/// <summary>
		/// The names MinPreassure and MaxPreassure are used as written here and in the localisation
		/// keys.
		/// </summary>
		[Property(Text = PipingDBLocalizationDictionary.MinPreassure, Category = NetsLocalizationDictionary.Категория_Технические_данные, ReadOnly = true)]
		[PropertyOrder(223)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionTechnicalDataIsVisible))]
		[UgoProperty]
		public double MinPreassure { get; set; }

		[Property(Text = PipingDBLocalizationDictionary.MaxPreassure, Category = NetsLocalizationDictionary.Категория_Технические_данные, ReadOnly = true)]
		[PropertyOrder(224)]
		[DynamicPropertyFilter(typeof(HeatingRegulationFixtureModelExtensionTechnicalDataIsVisible))]
		[UgoProperty]
		public double MaxPreassure { get; set; }

		/// <summary>
		/// This flag starts as false, so the tooltip stays empty until it is set.
		/// </summary>
		[Property(Visible = false)]
		[UgoProperty]
		public bool IsVisible { get; set; }

		#endregion Public properties.

		#region Constructor.

		/// <summary>
		/// Конструктор.
		/// </summary>
		public HeatingRegulationFixtureModelExtension(IAcadNet net) : base(net)
		{
		}
		#endregion Constructor.

		#region Protected methods.

		protected override string GetTooltipString()
		{
			// This early return skips every other flag. A hidden fixture yields an empty string
			// whatever AutoSelect or RegulationFixture hold.
			if (!IsVisible) return string.Empty;

			var sb = new StringBuilder();
			// For example, AutoSelect false, RegulationFixture true and HasDbPressureRegulation
			// false produce exactly four lines: real Kv, calculated Kv, real pressure loss and
			// calculated pressure loss.
			if (AutoSelect)
				sb.AppendFormat("{0}: {1}", PipingCommonLocalizationDictionary.СalculatedDiameter.GetLocalizedString(),
					CalculatedDiameter).AppendLine();

			if (RegulationFixture)
			{
				sb.AppendFormat("{0}: {1}", PipingCommonLocalizationDictionary.RealKv.GetLocalizedString(), RealKv).AppendLine();
				sb.AppendFormat("{0}: {1}", PipingCommonLocalizationDictionary.CalculatedKv.GetLocalizedString(), CalculatedKv).AppendLine();
				sb.AppendFormat("{0}: {1}", PipingCommonLocalizationDictionary.RealPressureLoss.GetLocalizedString(), RealPressureLoss).AppendLine();
				sb.AppendFormat("{0}: {1}", PipingCommonLocalizationDictionary.СalculatedPressureLoss.GetLocalizedString(), CalculatedPressureLoss).AppendLine();
				// When this condition is true, the tooltip grows from four lines to eight, adding
				// the minimum and maximum Kv and pressure.
				if (HasDbPressureRegulation)
				{
					sb.AppendFormat("{0}: {1}", PipingDBLocalizationDictionary.MinKv.GetLocalizedString(), MinKv).AppendLine();
					sb.AppendFormat("{0}: {1}", PipingDBLocalizationDictionary.MaxKv.GetLocalizedString(), MaxKv).AppendLine();
					sb.AppendFormat("{0}: {1}", PipingDBLocalizationDictionary.MinPreassure.GetLocalizedString(),
						MinPreassure).AppendLine();
					sb.AppendFormat("{0}: {1}", PipingDBLocalizationDictionary.MaxPreassure.GetLocalizedString(),
						MaxPreassure).AppendLine();
				}
			}

			// Every appended line ends with AppendLine, so non-empty output carries a trailing
			// newline. If IsVisible is true but all three content flags are false, the result is
			// still an empty string.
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
