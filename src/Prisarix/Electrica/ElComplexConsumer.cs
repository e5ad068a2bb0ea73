/*
 * Reports an aggregated consumer as at most one load entry, built from its technological equipment
 * (TechEquip) and its group. Both must be set before any load appears. The phase count follows the
 * equipment once it is assigned, and three phases are assumed until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
	/// <summary>
	/// Aggregated consumer whose load comes from one technological equipment entry.
	/// </summary>
	[CategoryOrders(PlatformLocalizationDictionary.AdditionalInformation, 1,
				  PlatformLocalizationDictionary.SpecAttribute, 2,
				  ElsLocalizationDictionary.Power, 3,
				  PlatformLocalizationDictionary.Other, 4)]
	[UgoType(3082, Text = ElsLocalizationDictionary.AggregatedConsumer, Version = Version)]
	public sealed class ElComplexConsumer : ElLoadingEq
	{
		#region Поля
		[UsedImplicitly]
		public new const int Version = 25;
		#endregion

		#region Конструктор
		[UsedImplicitly]
		public ElComplexConsumer(
			IAcadNet net)
			: base(net)
		{
			TitleName = ElsLocalizationDictionary.ComplexConsumer.GetLocalizedString();
		}
		#endregion

		#region Свойства

		#region Enum
		public override Enum Image => ElectricaImages.ComplexConsumer;
		#endregion

		#region Property
		/// <summary>
		/// Hides the inherited Label with a read-only view for the property grid. It only passes
		/// base.Label through.
		/// </summary>
		[PropertyOrder(100)]
		[Property(Text = PlatformLocalizationDictionary.Label,
			Category = PlatformLocalizationDictionary.AdditionalInformation,
			ReadOnly = true)]
		public new string Label => base.Label;

		/// <summary>
		/// Возвращает массив входящих в прибор потребителей
		/// </summary>
		public override List<IConsumerData> GetConsumerData()
		{
			// Runs before GxlGroup is tested, so the check below sees the state this call leaves
			// behind.
			UpdateConsumerGxAndRtm();

			var cdCol = new List<IConsumerData>();

			// Missing group or missing equipment gives an empty list, so the consumer adds no load
			// at all.
			if (GxlGroup == null ||
				TechEquip == null)
			{
				return cdCol;
			}
			// The single entry comes from InitConsumerData with its default arguments, so the list
			// never holds more than one item.
			cdCol.Add(InitConsumerData());

			return cdCol;
		}
		/// <summary>
		/// Assumes three phases until TechEquip is set, then follows its phase count.
		/// </summary>
		public override PhaseCountEnum ActualPoleCount()
		{
			// Without equipment there is no phase count to copy, so THREE is the fallback.
			if (TechEquip == null)
			{
				return PhaseCountEnum.THREE;
			}

			return TechEquip.PhaseCount;
		}

		protected override string DefaultComment =>
			ElsLocalizationDictionary.SpecificationType.GetLocalizedString();
		/// <summary>
		/// Fixed series placeholder, since an aggregated consumer has no database series.
		/// </summary>
		public override string ConsumerSeries => "-";
		public override string GetDefConsumerName()
		{
			return
				ElsLocalizationDictionary.Composite.GetLocalizedString();
		}

		/// <summary>
		/// Every aggregated consumer starts in the Complex loading category.
		/// </summary>
		public override LoadingCategory DefaultLoadingCategory
		{
			get => LoadingCategory.Complex;
		}

		
		#endregion
		#endregion
	}
}
