/*
 * Models an ammeter attached to a feeder as a feeder gadget, reading its phase count and upper
 * measuring bound from its database record (0 when there is no record). Initialize picks the
 * gadget type from the record's install type, and CopyFromDb takes the mount place from an ammeter
 * gadget record. SpecCount turns the mount place and phase count into a quantity for the
 * specification once the object sits on a feeder. The characteristics string embeds the upper
 * bound.
 */
using System;

using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
	#region ElAmperemeter class
	/// <summary>
	/// Амперметр
	/// </summary>
	[DbMapType(typeof(DbElAmperemeter))]
	[SpecTable(Text = ElsLocalizationDictionary.ElAmperemeter, Category = ElsLocalizationDictionary.MeasureAndAccounDeviceObject)]
	[SpecTableSb(Text = ElsLocalizationDictionary.ElAmperemeter, Category = ElsLocalizationDictionary.MeasureAndAccounDeviceObject)]
	[UgoType(3101, Text = ElsLocalizationDictionary.Ammeter, Version = Version)]
	public sealed class ElAmperemeter : ElFiderGadget
	{
		/// <summary>
		/// Passed to the UgoType attribute below as the symbol version.
		/// </summary>
		public const int Version = 7;

		public ElAmperemeter(IAcadNet net)
			: base(net)
		{
			// Default until Initialize reads the record, which switches to ControlMeasureDevice
			// only for a Parallel install type.
			FiderGadgetType = ElFiderGadgetType.Transdocer;
		}

		/// <summary>
		/// Объект БД
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.DBValue)]
		public DbElAmperemeter Db => DbRef as DbElAmperemeter;

		/// <summary>
		/// Gives the base class the empty DbElAmperemeter reference for this type.
		/// </summary>
		protected override IDbObject EmptyDbRef()
		{
			return DbElAmperemeter.EmptyObjRef;
		}

		protected override int GetDbId()
		{
			return DbId;
		}
		#region Properties

		public override System.Enum Image => ElectricaImages.Amperemeter;

		#region Только чтение

		/// <summary> Количество фаз </summary>
		[Property(Text = ElsLocalizationDictionary.PhaseCount, Category = PlatformLocalizationDictionary.ElectricalCharacteristics, ReadOnly = true)]
		[PropertyOrder(101)]
		public PhaseCountEnum PhaseCount => Db?.PhaseCount ?? PhaseCountEnum.ONE;

		/// <summary> Верхний предел измерений </summary>
		[Property(Text = ElsLocalizationDictionary.UpperMeasureBound, Category = PlatformLocalizationDictionary.ElectricalCharacteristics)]
		[PropertyOrder(102)]
		public double UpperMeasureBound => Db?.UpperMeasureBound ?? 0.0;

		#endregion

		/// <summary>Позиция блока</summary>
		[Property(Text = ElsLocalizationDictionary.MountPlace, Category = PlatformLocalizationDictionary.PlaceInTheScheme)]
		[PropertyOrder(199)]
		[UgoProperty]
		public MountPlace MountPlace
		{
			get { return _mountPlace; }
			set
			{
				_mountPlace = value;
				// Notifies RectTitle rather than MountPlace, so views bound to the title refresh
				// when the mount place changes.
				NotifyPropertyChanged(nameof(this.RectTitle));
			}
		}

		/// <summary>Количество блоков в спецификации</summary>
		[Property(Text = PlatformLocalizationDictionary.SpecCount, Category = PlatformLocalizationDictionary.PlaceInTheScheme, ReadOnly = true)]
		[PropertyOrder(200)]
		[SpecField(Text = PlatformLocalizationDictionary.SpecCount)]
		public override double SpecCount
		{
			get
			{
				
				// Off a feeder the value stored through the setter (default 1.0) is returned; on a
				// feeder the setter's value is ignored and the count is derived.
				if (Fider == null) return _specCount;

				if (Db == null) return 1;

				// A single-phase record gives 2 for BetweenFiders and 3 for BetweenLabile; any
				// other phase count, and every other mount place, gives 1.
				switch (MountPlace)
				{
				case MountPlace.Adter:return 1;

				case MountPlace.BetweenFiders:return Db.PhaseCount == PhaseCountEnum.ONE ? 2 : 1;

				case MountPlace.BetweenLabile:return Db.PhaseCount == PhaseCountEnum.ONE ? 3 : 1;

				case MountPlace.InFider:return 1;

				default:return 1;
				}
			}
			set { _specCount = value; }
		}
		#endregion

		#region Own private methods
		public override void Initialize()
		{
			base.Initialize();

			// Without a record the gadget type keeps whatever the constructor or base
			// initialization left.
			if (Db == null) return;

			FiderGadgetType = Db.InstallType == ElControlMeasureDeviceInstallType.Parallel
				              ? ElFiderGadgetType.ControlMeasureDevice
				              : ElFiderGadgetType.Transdocer;
		}

		public override void CopyFromDb(DbObjectProvider dbFiderGadget)
		{
			// Only a DbElAmperemeterGadget provider carries a mount place; any other provider
			// leaves the current value unchanged.
			if (dbFiderGadget is DbElAmperemeterGadget dbC) 
				this.MountPlace = dbC.MountPlace;

			base.CopyFromDb(dbFiderGadget);
		}
		private double _specCount = 1.0;
		private MountPlace _mountPlace;

		/// <summary>
		/// Fills the localized template with the upper bound formatted by DoubleParser, for example
		/// 0 when no record is set.
		/// </summary>
		protected override string FiderGadgetCharacteristics => String.Format(ElsLocalizationDictionary.AmperemeterCharacteristics.GetLocalizedString(), Extensions.DoubleParser.ToString(UpperMeasureBound));
		#endregion
	}
	#endregion
}
