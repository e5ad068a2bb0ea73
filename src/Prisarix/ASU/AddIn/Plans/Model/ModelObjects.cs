using System;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.ASU.AddIn.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model
{
	/// <summary>
	/// Описатель источника электропитания
	/// </summary>
	[IfcExportableObject(Text = AsuDbLocalizationDictionary.Источник_резервного_электропитани)]
	public sealed class AsuPowerSupplyModelObject : AsuPlaceModelObject
	{
		/// <summary>
		/// Создаёт описатель с данными модели
		/// </summary>
		/// <param name="entry">Данные модели</param>
		/// <param name="supply">Устройство</param>
		public AsuPowerSupplyModelObject(ModelEntry entry, DbOpsReservePowerSupply supply) : base(entry, supply)
		{
			// These checks run after the base constructor has already received the same arguments.
			Guard.ThrowIf.Argument.IsNull(entry);
			Guard.ThrowIf.Argument.IsNull(supply);
		}

		/// <summary>
		/// Возвращает строку с наименованием типа объекта
		/// </summary>
		public override string IfcObjectType => AsuDbLocalizationDictionary.Источник_резервного_электропитани.GetLocalizedString();
	}

	/// <summary>
	/// Описатель датчика 
	/// </summary>
	[IfcExportableObject(Text = AsuAddinLocalizationDictionary.Датчик)]
	public sealed class AsuSensorModelObject : AsuPlaceModelObject
	{
		/// <summary>
		/// Создаёт описатель с данными модели
		/// </summary>
		/// <param name="entry">Данные модели</param>
		/// <param name="sensor">Устройство</param>
		public AsuSensorModelObject(ModelEntry entry, DbAsuSensor sensor) : base(entry, sensor)
		{
			Guard.ThrowIf.Argument.IsNull(entry);
			Guard.ThrowIf.Argument.IsNull(sensor);
		}

		/// <summary>
		/// Возвращает строку с наименованием типа объекта
		/// </summary>
		public override string IfcObjectType => AsuAddinLocalizationDictionary.Датчик.GetLocalizedString();
	}

	/// <summary>
	/// Описатель коммутационного устройства 
	/// </summary>
	[IfcExportableObject(Text = AsuAddinLocalizationDictionary.КоммутационноеУстройство)]
	public sealed class AsuSwitchingModelObject : AsuPlaceModelObject
	{
		/// <summary>
		/// Создаёт описатель с данными модели
		/// </summary>
		/// <param name="entry">Данные модели</param>
		/// <param name="device">Устройство</param>
		public AsuSwitchingModelObject(ModelEntry entry, DbAsuSwitchingDevice device) : base(entry, device)
		{
			Guard.ThrowIf.Argument.IsNull(entry);
			Guard.ThrowIf.Argument.IsNull(device);
		}

		/// <summary>
		/// Возвращает строку с наименованием типа объекта
		/// </summary>
		public override string IfcObjectType => AsuAddinLocalizationDictionary.КоммутационноеУстройство.GetLocalizedString();
	}

	/// <summary>
	/// Данные модели
	/// </summary>
	public sealed class ModelEntry
	{
		/// <summary>
		/// Создаёт описание модели
		/// </summary>
		/// <param name="label">Обозначение</param>
		/// <param name="subId">Вторичный идентификатор</param>
		/// <param name="cabinet">Шкаф</param>
		private ModelEntry(String label, Int32 subId, String cabinet)
		{
			// No checks are made here, and the factory methods below are the only way in.
			Label = label;
			SubId = subId;
			Cabinet = cabinet;
		}

		/// <summary>
		/// Обозначение
		/// </summary>
		public String Label { get; }

		/// <summary>
		/// Вторичный идентификатор
		/// </summary>
		public Int32 SubId { get; }

		/// <summary>
		/// Шкаф
		/// </summary>
		public String Cabinet { get; }

		/// <summary>
		/// Создаёт данные модели отдельного объекта
		/// </summary>
		/// <param name="label">Обозначение</param>
		/// <param name="place">Место размещения</param>
		public static ModelEntry OfPlace(String label, Int32 place)
		{
			// Cabinet is always empty for standalone placements, and SubId is the place id
			// unchanged.
			Guard.ThrowIf.Argument.IsNull(label);

			// создаём данные модели
			return new ModelEntry(label, place, String.Empty);
		}

		/// <summary>
		/// Создаёт данные модели для устройства, размещённого в шкафу
		/// </summary>
		/// <param name="label">Обозначение</param>
		/// <param name="row">Номер в шкафу</param>
		/// <param name="cabinet">Шкаф</param>
		public static ModelEntry InCabinet(String label, Int32 row, String cabinet)
		{
			// The row is negated into SubId, so row 0 gives SubId 0, the same value as place id 0.
			Guard.ThrowIf.Argument.IsNull(label);
			Guard.ThrowIf.Argument.IsNull(cabinet);

			// создаём данные модели
			return new(label, -row, cabinet);
		}
	}
}
