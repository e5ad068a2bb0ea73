using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.Electrica;

/// <summary>
/// Контрольное устройство
/// </summary>
[PublicAPI]
[DbMapType(typeof(DbElControlDevice))]
[SpecTable(Text = ElsLocalizationDictionary.CONTROL_DEVICE_007778, Category = ElsLocalizationDictionary.ELECTRICAL_PANELS)]
[SpecTableSb(Text = ElsLocalizationDictionary.CONTROL_DEVICE_007778, Category = ElsLocalizationDictionary.ELECTRICAL_PANELS)]
[UgoType(3105, Text = ElsLocalizationDictionary.CONTROL_DEVICE_023921, Version = Version)]
public sealed class ElControlDevice : ElFiderGadget {
	/// <summary>
	/// Версия объекта
	/// </summary>
	public new const int Version = 6;

	/// <summary>
	/// Количество объекта в спецификации
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.QUANTITY)]
	public override double SpecCount { get; set; } = 1;

	public ElControlDevice(IAcadNet net) : base(net) {
		// The gadget type is fixed at construction and stays CONTROL_DEVICE; this class never
		// changes it later.
		FiderGadgetType = ElFiderGadgetType.CONTROL_DEVICE;
	}

	/// <summary>
	/// Ссылка на объект БД
	/// </summary>
	[SpecField(Text = PlatformLocalizationDictionary.CONNECTION_STATUS)]
	public new DbElControlDevice Db => DbRef as DbElControlDevice;

	/// <summary>
	/// Возвращает другой объект без ссылки на БД
	/// </summary>
	protected override IDbObject EmptyDbRef() {
		// This empty reference is what stands in when no catalogue entry is linked, and
		// DbIdType-style selectors use its runtime type.
		return DbElControlDevice.EmptyObjRef;
	}

	/// <summary>
	/// Возвращает внутренний ключ объекта для БД
	/// </summary>
	/// <returns></returns>
	protected override int GetDbId() {
		return DbId;
	}

	/// <summary>
	/// There is no icon for this device, so callers must accept a null image.
	/// </summary>
	public override Enum Image => null;
}
