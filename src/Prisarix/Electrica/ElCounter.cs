/*
 * Represents an energy-meter gadget on a fider, linked to a DbElCounter record. Phase count and
 * nominal current are read from that record; with no record they fall back to one phase and 0.
 * Once the gadget sits on a fider, its specification quantity is derived from MountPlace and the
 * phase count; before that, the stored value is returned. Initialize may switch the gadget type to
 * a current measurer based on the record's install type. CopyFromDb copies the mount place before
 * the base copy runs.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Localization;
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
/// Счётчик электрической энергии
/// </summary>
[PublicAPI]
[DbMapType(typeof(DbElCounter))]
[SpecTable(Text = KitLocalizationDictionary.ACCOUNTING_DEVICE, Category = ElsLocalizationDictionary.ELECTRICAL_PANELS)]
[SpecTableSb(Text = KitLocalizationDictionary.ACCOUNTING_DEVICE, Category = ElsLocalizationDictionary.ELECTRICAL_PANELS)]
[UgoType(3103, Text = ElsLocalizationDictionary.COUNTER, Version = Version)]
public sealed class ElCounter : ElFiderGadget {
	/// <summary>
	/// Версия объекта
	/// </summary>
	public new const int Version = 7;

	/// <summary>
	/// Starts as a counter. Initialize can later change this once a record is linked.
	/// </summary>
	public ElCounter(IAcadNet net) : base(net) {
		FiderGadgetType = ElFiderGadgetType.COUNTER;
	}

	/// <summary>
	/// Ссылка на объект БД
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.CONNECTION_STATUS)]
	public new DbElCounter Db => DbRef as DbElCounter;

	/// <summary>
	/// Возвращает другой объект без ссылки на БД
	/// </summary>
	protected override IDbObject EmptyDbRef() {
		return DbElCounter.EmptyObjRef;
	}

	/// <summary>
	/// Возвращает внутренний ключ объекта для БД
	/// </summary>
	/// <returns></returns>
	protected override int GetDbId() {
		return DbId;
	}

	public override Enum Image => ElectricaImages.Counter;

	/// <summary>
	/// Количество фаз
	/// </summary>
	[PropertyOrder(101)]
	[Property(Text = ElsLocalizationDictionary.PHASES, Category = PlatformLocalizationDictionary.TECH_CHARACTERISTICS, ReadOnly = true)]
	public DbFider.PhaseCountEnum PhaseCount => (Db as DbElControlMeasureDevice)?.PhaseCount ?? DbFider.PhaseCountEnum.ONE;

	/// <summary>
	/// Номинальный ток расцепителя
	/// </summary>
	[PropertyOrder(102)]
	[Property(Text = WireCommonLocalizationDictionary.NOMINAL_CURRENT, Category = PlatformLocalizationDictionary.TECH_CHARACTERISTICS)]
	public double Inom => Db == null ? 0 : Db.DbInom;

	private MountPlace _mountPlace;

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
			// Raises a change for RectTitle so that anything bound to the rectangle title
			// refreshes after the mount place changes.
			NotifyPropertyChanged(nameof(RectTitle));
		}
	}

	private double _specCount = 1;
	/// <summary>
	/// Количество объекта в спецификации
	/// </summary>
	[PropertyOrder(200)]
	[Property(Text = PlatformLocalizationDictionary.QUANTITY, Category = PlatformLocalizationDictionary.PROPERTY, ReadOnly = true)]
	[SpecField(Text = PlatformLocalizationDictionary.QUANTITY)]
	public override double SpecCount {
		get {
			// Until the gadget is attached to a fider, the quantity is whatever was last assigned.
			// Attached without a record, it is 1.
			if (Fider == null) {
				return _specCount;
			}

			if (Db == null) {
				return 1;
			}

			switch(MountPlace) {
				case MountPlace.UZO: {
					return 1;
				}
				case MountPlace.SINGLE: {
					// A single mount on a one-phase device counts as 2 in the specification. Any
					// other phase count on a single mount gives 1.
					return (Db as DbElControlMeasureDevice).PhaseCount == DbFider.PhaseCountEnum.ONE ? 2 : 1;
				}
				case MountPlace.DOUBLE:{
					// A double mount on a one-phase device gives 3. For other phase counts, as for
					// UZO, OTHER and unlisted places, the result is 1.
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
		// The setter only affects the unattached case, because an attached gadget computes its
		// quantity above.
		set => _specCount = value;
	}

	public override void Initialize() {
		base.Initialize();
		// Without a record, the type set in the constructor stays.
		if (Db == null) {
			return;
		}

		// A device installed in the shield becomes a current measurer. Any other install type
		// keeps it as a counter.
		FiderGadgetType = Db.InstallType == ElControlMeasureDeviceInstallType.IN_SHIELD ? ElFiderGadgetType.CURRENT_MEASURER : ElFiderGadgetType.COUNTER;
	}

	public override void CopyFromDb(DbObjectProvider dbFiderGadget) {
		// Mount place is only copied from a counter gadget record, and before the base copy. Other
		// record types leave it unchanged.
		if(dbFiderGadget is DbElCounterGadget counterDb) {
			MountPlace = counterDb.MountPlace;
		}
		base.CopyFromDb(dbFiderGadget);
	}

	/// <summary>
	/// Characteristics text is the localized format filled with Inom, formatted by DoubleParser. It
	/// reads 0 when no record is linked.
	/// </summary>
	protected override string FiderGadgetCharacteristics => string.Format(ElsLocalizationDictionary.COUNTER_BLOCK_BLOCK_009256.GetLocalizedString(),
		DoubleParser.ToString(Inom));
}
