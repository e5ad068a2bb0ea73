/*
 * Models a reactive power compensator as a three-phase consumer tied to a database record of type
 * DbElCompensatorReactivePower, which Db exposes by casting DbRef. The tooltip, ToString,
 * ConsumerType and ConsumerSeries all read that record. The nested PinstValuesProvider builds the
 * list of selectable Pinst values from the record's power and regulation stages. GetConsumerData
 * reports the chosen Pinst as Qnom in a single consumer-data entry. The additional cable length is
 * stored as a double where -1 means unset, and it is exposed as a nullable value. BoardLabel and
 * BoardSection are read from the feeder returned by GetFider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
	/// <summary>
	/// The UgoType registration takes its version from the Version constant below, so that constant
	/// sets the UGO version for type 3074.
	/// </summary>
	[DbMapType(typeof(DbElCompensatorReactivePower))]
	[CategoryOrders(PlatformLocalizationDictionary.AdditionalInformation, 1,
					PlatformLocalizationDictionary.SpecAttribute, 2,
					ElsLocalizationDictionary.Power, 3,
					PlatformLocalizationDictionary.Other, 4)]
	[SpecTable(Text = ElsLocalizationDictionary.Compensator,
			   Category = DataBaseLocalizationDictionary.DataBase)]
	[SpecTableSb(Text = ElsLocalizationDictionary.Compensator,
				 Category = DataBaseLocalizationDictionary.DataBase)]
	[UgoType(3074, Text = ElsLocalizationDictionary.CompensatorReactivePower, Version = Version)]
	public sealed class ElCompensatorReactivePower : ElConsumer, IAdditionalCableObject
	{
		[UsedImplicitly]
		public const string SchemaUgoName = "SCHEMA_COMPENSATOR_CONSUMER";
		/// <summary>
		/// Declared with new to hide the base class constant, so the attribute above reads 22 and
		/// not the base value.
		/// </summary>
		[UsedImplicitly]
		public new const int Version = 22;

		#region Поля

		#region SpecField
		/// <summary>
		/// Отображает конкретный установленный в проекте тип УРМ
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.DbType)]
		public DbElCompensatorReactivePower Db => DbRef as DbElCompensatorReactivePower;
		/// <summary>
		/// Placeholder record used when no type is chosen; DbIdType also derives from its runtime
		/// type.
		/// </summary>
		protected override IDbObject EmptyDbRef() => DbElCompensatorReactivePower.EmptyObjRef;
		#endregion

		#region UgoProperty


		[PropertyOrder(190)]
		[UgoProperty()]
		[Property(Text = PlatformLocalizationDictionary.SpecUse, Category = PlatformLocalizationDictionary.SpecAttribute)]
		public override bool IsSpec
		{
			get;
			set;
		} = true;

		/// <summary>
		/// Backing store for AdditionalCableLength; the default -1.0 matches the sentinel that the
		/// nullable wrapper reads as null.
		/// </summary>
		[UgoProperty(DefValue = -1.0)]
		double AdditionalCableLen
		{
			get;
			set;
		} = -1.0;
		#endregion
		#endregion

		#region Конструктор
		[UsedImplicitly]
        public ElCompensatorReactivePower(IAcadNet net) : base(net)
		{
			// Default label and comment come from localized strings; both stay editable
			// afterwards.
			Label = ElsLocalizationDictionary.Compensator.GetLocalizedString();
			Comment = ElsLocalizationDictionary.TypeReactivePowerCompensator.GetLocalizedString();
		}
		#endregion

		#region Свойства

		#region Property

		[PropertyOrder(120)]
		[UgoProperty()]
		[Property(Text = PlatformLocalizationDictionary.UserComment,
				  Category = PlatformLocalizationDictionary.AdditionalInformation)]
		[SpecField(Text = PlatformLocalizationDictionary.UserComment)]
		public override string Comment { get; set; }
		#endregion
		#endregion

		#region Overrides
		protected override string GetTooltipString()
		{
			var sb = new StringBuilder();
			sb.Append(TitleName + "\n");
			// The localized DbName string is used as a format with the record name as its only
			// argument; MountingHeightMm is formatted the same way below, and the master tooltip
			// is appended after it.
			sb.AppendFormat(WireCommonLocalizationDictionary.DbName.GetLocalizedString(), Db.DbName);
			sb.AppendLine();
			sb.AppendFormat(WireCommonLocalizationDictionary.MountingHeight.GetLocalizedString(),
							MountingHeightMm);

			sb.Append(GetMasterTooltip());

			return sb.ToString();
		}
		/// <summary>
		/// Reported as three-phase whatever record is selected.
		/// </summary>
		public override PhaseCountEnum ActualPoleCount() => PhaseCountEnum.THREE;

		public override Enum Image => ElectricaImages.Compensator;

		/// <summary>
		/// Возвращает массив входящих в блок потребителей
		/// </summary>
		public override List<IConsumerData> GetConsumerData()
		{
			// GxlGroup and GxlSetter are read only after this update call.
			UpdateConsumerGxAndRtm();

			var cdCol = new List<IConsumerData>();

			// Without a group the compensator contributes no consumer data.
			if (GxlGroup == null)
			{
				return cdCol;
			}

			// Created with pnom 1 and cosPhi 0, then Pinst goes into Qnom, so the selected stage
			// power is reported as the reactive nominal value.
			var cd = InitConsumerData(pnom: 1, cosPhi: 0);
			cd.Qnom = Pinst;
			cd.Text = string.Format(ElsLocalizationDictionary.CompensatorReactivePowerFormat.GetLocalizedString(),
									Db.DbName);
			
			// Outside RTM calculation, the category comes from the group, and the group's CosPhi
			// replaces 0 only when UseCos is set; under RTM calculation the category is UNKNOWN
			// and cosPhi stays 0.
			if (!GxlSetter.IsRtmCalculation)
			{
				cd.ObjCategory = GxlGroup.GxCategory;
				if (GxlGroup.UseCos)
				{
					cd.CosPhi = GxlGroup.CosPhi;
				}
			}
			else
			{
				cd.ObjCategory = SP130.ElObjCategory.UNKNOWN;
			}
			
			cdCol.Add(cd);
			return cdCol;
		}

		public override int GetGxId() => 6;

		#endregion

		#region DbObject
		#region property

		/// <summary>
		/// PinstValuesProvider supplies the offered values, but the setter itself accepts any
		/// number.
		/// </summary>
		[PropertyOrder(212)]
		[UgoProperty()]
		[TypeConverter(typeof(PinstValuesProvider))]
		[Property(
			Text = WireCommonLocalizationDictionary.Pinst,
			Category = ElsLocalizationDictionary.Power)]
		public double Pinst
		{
			get;
			set;
		}

		/// <summary>
		/// RefreshProperties.All makes the property grid re-query every property after the type
		/// changes, which lets the Pinst list and the Db-based fields pick up the new record.
		/// </summary>
		[PropertyOrder(101)]
		[UgoProperty()]
		[TypeConverter(typeof(DbIdConverterWithSelector<RactivePowerDbIdSelector>))]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[RefreshProperties(RefreshProperties.All)]
		[Property(Text = PlatformLocalizationDictionary.DbType,
				  Category = PlatformLocalizationDictionary.SpecAttribute,
				  HasResetMenuItem = true, ReadOnly = false)]
		[PropPageButton(Text = PlatformLocalizationDictionary.DbType,
						Icon = Images.DataBaseView,
						HandlerType = typeof(DbIdEditorButtonHandler))]
		public override int DbId { get; set; }

		public Type DbIdType => EmptyDbRef().GetType();

		protected override int GetDbId() => DbId;

		public override string ToString()
		{
			return Db.DbName;
		}

		public override string ConsumerType => Db.DbName;
		
		public override string ConsumerSeries => Db.DbSeries;

		protected override bool HasWorkN() => false;

		public override string SchemaName => SchemaUgoName;

		/// <summary>
		/// Returns an empty string without a feeder, the shell's Label when the feeder's main owner
		/// is an IShell, and the owner's TitleName otherwise.
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.ControllerNameWithBrackets)]
		public string BoardLabel
		{
			get
			{
				var fider = GetFider();
				if (fider == null)
				{
					return string.Empty;
				}

				if (fider.MainOwner is IShell)
				{
					return ((IFidersShell)fider.MainOwner).Label;
				}

				return fider.MainOwner.TitleName;
			}
		}

		/// <summary>
		/// Section number of the feeder in its shell. It is empty when there is no feeder or when
		/// the main owner is not a shell.
		/// </summary>
		[Markable(ElsLocalizationDictionary.BoardSection)]
		public string BoardSection
		{
			get
			{
				var fider = GetFider();
				if (fider == null)
				{
					return string.Empty;
				}

				if (!(fider.MainOwner is IShell))
				{
					return string.Empty;
				}

				// The feeder's section number in the shell, formatted as text.
				return ((ICaeFider)fider).ShellSecNum.ToString();
			}
		}
		#endregion
		#endregion

		[Property(Text = ElsLocalizationDictionary.AddCabelLength,
					Category = PlatformLocalizationDictionary.Other,
					TypeConverter = typeof(AddLengthConverter),
					HasResetMenuItem = true)]
		public double? AdditionalCableLength
		{
			// A negative stored value reads as null. Setting null stores -1, and a negative value
			// is ignored so the old length stays. For example, setting 2.5 stores 2.5, a later set
			// of -3 leaves 2.5, and 0 is kept and read back as 0.
			get => AdditionalCableLen >= 0 ? AdditionalCableLen : (double?)null;
			set
			{
				if (value == null)
				{
					AdditionalCableLen = -1;
					return;
				}

				if (value < 0)
				{
					return;
				}

				AdditionalCableLen = value.Value;
			}
		}

		/// <summary>
		/// Lists Pinst choices from full power downward in regulation steps. With DbPower 100,
		/// stage 25 and count 3, the loop yields 100, 75, 50, 25. With count 5 it stops after 25
		/// because the next value is 0.
		/// </summary>
		public sealed class PinstValuesProvider : ValueListConverter<ElCompensatorReactivePower, double>
		{
			protected override List<double> GetValues(ElCompensatorReactivePower compensator)
			{
				// A null object or an empty record gives no choices.
				if (compensator == null)
				{
					return new List<double>();
				}
				if (compensator.IsEmptyDbRef())
				{
					return new List<double>();
				}

				// A zero or negative power is offered as the only value.
				if (compensator.Db.DbPower <= 0)
				{
					return new List<double> { compensator.Db.DbPower };
				}

				var res = new List<double>();
				// Without a positive stage power and stage count, only the full power is offered.
				if (compensator.Db.DbStageOfRegulationPower <= 0 ||
					compensator.Db.DbCountStageOfRegulation <= 0)
				{
					res.Add(compensator.Db.DbPower);
					return res;
				}

				var value = compensator.Db.DbPower;
				// Runs count+1 times so that the full power plus one value per stage fits, and it
				// breaks early once the value reaches zero or below.
				for (var i = 0; i < compensator.Db.DbCountStageOfRegulation + 1; ++i)
				{
					if (value <= 0)
					{
						break;
					}

					res.Add(value);
					value = value - compensator.Db.DbStageOfRegulationPower;
				}

				return res;
			}
		}
	}
}
