/*
 * Represents a current-transformer gadget on a fider, linked to a DbElCurrentTransformer record.
 * Primary and secondary nominal currents come from that record's DbPrimaryInom and DbInom, and
 * both read 0 without a record. Mount place is copied from a transformer gadget record. Together
 * with the phase count, it sets the specification quantity once the gadget is on a fider, using
 * the same rule as the counter. The gadget type is fixed to current measurer in the constructor.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using ACAD = Prisarix.Acad;

namespace Prisarix.Electrica;

/// <summary>
/// Трансформатор тока
/// </summary>
[PublicAPI]
[DbMapType(typeof(DbElCurrentTransformer))]
[SpecTable(Text = ElsLocalizationDictionary.CURRENT_TRANSFORMER_002016, Category = ElsLocalizationDictionary.ELECTRICAL_PANELS)]
[SpecTableSb(Text = ElsLocalizationDictionary.CURRENT_TRANSFORMER_002016, Category = ElsLocalizationDictionary.ELECTRICAL_PANELS)]
[UgoType(3100, Text = ElsLocalizationDictionary.CURRENT_TRANSFORMER_011278, Version = Version)]
public sealed class ElCurrentTransformer : ElFiderGadget {
	/// <summary>
	/// Версия объекта
	/// </summary>
	public new const int Version = 7;

	private MountPlace _mountPlace;

	/// <summary>
	/// Marks the gadget as a current measurer from construction.
	/// </summary>
	public ElCurrentTransformer(IAcadNet net) : base(net) {
		FiderGadgetType = ElFiderGadgetType.CURRENT_MEASURER;
	}

	/// <summary>
	/// Ссылка на объект БД
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.CONNECTION_STATUS)]
	public new DbElCurrentTransformer Db {
		get { return DbRef as DbElCurrentTransformer; }
	}

	/// <summary>
	/// Возвращает другой объект без ссылки на БД
	/// </summary>
	protected override IDbObject EmptyDbRef() {
		return DbElCurrentTransformer.EmptyObjRef;
	}

	/// <summary>
	/// Возвращает внутренний ключ объекта для БД
	/// </summary>
	/// <returns></returns>
	protected override int GetDbId() {
		return DbId;
	}

	public override Enum Image => ElectricaImages.CurrentTransformer;

	/// <summary>
	/// Количество фаз
	/// </summary>
	[PropertyOrder(101)]
	[Property(Text = ElsLocalizationDictionary.PHASES, Category = PlatformLocalizationDictionary.TECH_CHARACTERISTICS, ReadOnly = true)]
	public DbFider.PhaseCountEnum PhaseCount => (Db as DbElControlMeasureDevice)?.PhaseCount ?? DbFider.PhaseCountEnum.ONE;

	/// <summary>
	/// Номинальный первичный ток ТТ
	/// </summary>
	[PropertyOrder(102)]
	[Property(Text = ElsLocalizationDictionary.PRIMARY_INOM, Category = PlatformLocalizationDictionary.TECH_CHARACTERISTICS)]
	public double PrimaryInom => Db?.DbPrimaryInom ?? 0d;

	/// <summary>
	/// Номинальный вторичный ток ТТ
	/// </summary>
	[PropertyOrder(103)]
	[Property(Text = ElsLocalizationDictionary.SECONDARY_INOM, Category = PlatformLocalizationDictionary.TECH_CHARACTERISTICS)]
	public double SecondaryInom => Db?.DbInom ?? 0d;

	/// <summary>
	/// Тип установки прибора
	/// </summary>
	[PropertyOrder(199)]
	[ACAD.UgoProperty]
	[Property(Text = ElsLocalizationDictionary.MOUNT_PLACE, Category = PlatformLocalizationDictionary.PROPERTY)]

	public MountPlace MountPlace {
		get => _mountPlace;
		set {
			_mountPlace = value;
			// Raises a change for RectTitle so that anything bound to the rectangle title updates
			// when the mount place changes.
			NotifyPropertyChanged(nameof(RectTitle));
		}
	}

	public override void CopyFromDb(DbObjectProvider dbFiderGadget) {
		// Takes the mount place only from a transformer gadget record, before the base copy. Any
		// other record keeps the current value.
		if (dbFiderGadget is DbElCurrentTransformerGadget transformerDb) {
			MountPlace = transformerDb.MountPlace;
		}
		base.CopyFromDb(dbFiderGadget);
	}

	/// <summary>
	/// Fills the localized characteristics format with primary and secondary currents as invariant
	/// strings. For example, 100 and 5 give "100" and "5", with 0 for both when no record is
	/// linked.
	/// </summary>
	protected override string FiderGadgetCharacteristics => string.Format(ElsLocalizationDictionary.CURRENT_TRANSFORMER_003485.GetLocalizedString(),
		PrimaryInom.ToInvariantString(), SecondaryInom.ToInvariantString());

	private double _specCount = 1;
	/// <summary>
	/// Количество объекта в спецификации
	/// </summary>
	[PropertyOrder(200)]
	[Property(Text = PlatformLocalizationDictionary.QUANTITY, Category = PlatformLocalizationDictionary.PROPERTY, ReadOnly = true)]
	[SpecField(Text = PlatformLocalizationDictionary.QUANTITY)]
	public override double SpecCount {
		get {
			// Unattached, the stored quantity is returned. Attached without a record, the quantity
			// is 1.
			if (Fider == null) {
				return _specCount;
			}

			if (Db == null) {
				return 1;
			}

			switch (MountPlace) {
				case MountPlace.UZO: {
						return 1;
					}
				case MountPlace.SINGLE: {
						// A single mount on a one-phase transformer counts as 2. Multi-phase gives
						// 1.
						return (Db as DbElControlMeasureDevice).PhaseCount == DbFider.PhaseCountEnum.ONE ? 2 : 1;
					}
				case MountPlace.DOUBLE: {
						// A double mount on a one-phase transformer counts as 3. UZO, OTHER and
						// any other place give 1.
						return (Db as DbElControlMeasureDevice).PhaseCount == DbFider.PhaseCountEnum.ONE ? 3 : 1;
					}
				case MountPlace.OTHER: {
						return 1;
					}
				default: {
						return 1;
					}
			}
		}
		// Stored only for the unattached case; once on a fider, the getter ignores this value.
		set => _specCount = value;
	}
}
