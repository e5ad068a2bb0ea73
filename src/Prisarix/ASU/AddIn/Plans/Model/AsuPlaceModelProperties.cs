using System;
using Prisarix.ObjectLib.Spatial.Cad.LineModel;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ObjectLib.ASU.Db.Catalog;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Data;

namespace Prisarix.ASU.AddIn.Plans.Model
{
	/// <summary>
	/// Описатель модели АСУ
	/// </summary>
	[Component]
	public sealed class AsuPlaceModelProperties : IPlaceModelProperties
	{
		/// <summary>
		/// Извлекает из модели объект с модельными свойствами
		/// </summary>
		/// <param name="placeable">Объект размещения</param>
		/// <param name="place">Место размещения</param>
		public Object? Of(IPlaceable placeable, DbSpatialPlace place)
		{
			// Both arguments are checked before the type test, so a null argument throws instead
			// of returning null.
			Guard.ThrowIf.Argument.IsNull(placeable);
			Guard.ThrowIf.Argument.IsNull(place);

			// объект размещения
			var asuPlaceable = placeable as IAsuPlaceable;

			// Placeables outside the ASU model carry no model properties, and callers get null for
			// them.
			if (asuPlaceable is null)
			{
				return default;
			}

			// определяем
			return asuPlaceable.Accept(new Kinds(ModelEntry.OfPlace(placeable.Label, place.DbId)));
		}

		/// <summary>
		/// Извлекает из модели объект с модельными свойствами
		/// </summary>
		/// <param name="placeable">Объект размещения</param>
		/// <param name="x">Размещение многокомпонентного объекта</param>
		/// <param name="piece">Компонент размещаемого объекта</param>
		public Object? Of(IPlaceable placeable, DbSpatialPlace x, BodyPiece piece)
		{
			// The placement argument is not checked here because this overload never reads it.
			Guard.ThrowIf.Argument.IsNull(placeable);
			Guard.ThrowIf.Argument.IsNull(piece);

			// размещение в шкафу
			if (piece.Source is not CabinetDevicePiece source) return null;

			// определяем
			return new Kinds(ModelEntry.InCabinet(source.Position, source.Row, placeable.Label)).Of(source.Device);
		}

		/// <summary>
		/// Определяет вид модели
		/// </summary>
		private sealed class Kinds : IAsuPlaceableVisitor<AsuPlaceModelObject>, ICabinetDeviceVisitor<AsuPlaceModelObject>, IStandaloneDeviceVisitor<AsuPlaceModelObject>
		{
			/// <summary>
			/// Shared by every object this visitor creates, so one Kinds instance serves one
			/// placement only.
			/// </summary>
			private readonly ModelEntry _entry;

			/// <summary>
			/// Создаёт определитель вида модели
			/// </summary>
			/// <param name="entry">Входные данные</param>
			public Kinds(ModelEntry entry)
			{
				Guard.ThrowIf.Argument.IsNull(entry);

				_entry = entry;
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных устройства
			/// </summary>
			/// <param name="device">Устройство</param>
			public AsuPlaceModelObject Of(IDbObject device)
			{
				// The order matters because the first visitor that returns non-null wins. Cabinet
				// kinds are tried before standalone kinds, and a device matching neither falls
				// back to the generic descriptor. A null device also gets the generic descriptor
				// rather than a visitor call.
				return

					device is null ? new AsuDeviceModelObject(_entry, device) :

					// устройство в шкафу
					CabinetDeviceKind.Accept<AsuPlaceModelObject>(device, this) ??

					// отдельное устройство
					StandaloneDeviceKind.Accept<AsuPlaceModelObject>(device, this) ??

					// прочие устройства
					new AsuDeviceModelObject(_entry, device)
				;
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных экземпляра клемника
			/// </summary>
			/// <param name="node">Номер клемника</param>
			/// <param name="unit">Единица набора контактов</param>
			public AsuPlaceModelObject Device(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
			{
				// The unit picks which device of the terminal node instance is described.
				Guard.ThrowIf.Argument.IsNull(node);
				Guard.ThrowIf.Argument.IsNull(unit);

				// вставляем объект
				return Of(node.DeviceOf(unit));
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных шкафа
			/// </summary>
			/// <param name="cabinet">Шкаф</param>
			public AsuPlaceModelObject Cabinet(DbAsuCabinet cabinet)
			{
				Guard.ThrowIf.Argument.IsNull(cabinet);

				// вставляем объект
				return new AsuCabinetModelObject(_entry, cabinet);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных групповой команды
			/// </summary>
			/// <param name="action">Групповая команда</param>
			public AsuPlaceModelObject Action(DbAsuSignalAction action, DeviceConnection _)
			{
				// The connection argument is ignored, and the result depends only on the action's
				// catalog object.
				Guard.ThrowIf.Argument.IsNull(action);

				// вставляем объект
				return Of(action.CatalogObject);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных контроллера
			/// </summary>
			/// <param name="device">Контроллер</param>
			public AsuPlaceModelObject Controller(DbOpsController device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuControllerModelObject(_entry, device);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных модуля
			/// </summary>
			/// <param name="device">Устройство</param>
			public AsuPlaceModelObject Module(DbOpsControlAndOperationDevice device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuModuleModelObject(_entry, device);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных модуля ввода-вывода
			/// </summary>
			/// <param name="device">Устройство</param>
			public AsuPlaceModelObject IoModule(DbAsuIoModule device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuIoModuleModelObject(_entry, device);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных устройства резервного питания
			/// </summary>
			/// <param name="device">Устройство</param>
			public AsuPlaceModelObject PowerSupply(DbOpsReservePowerSupply device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuPowerSupplyModelObject(_entry, device);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных датчика
			/// </summary>
			/// <param name="device">Датчик</param>
			public AsuPlaceModelObject Sensor(DbAsuSensor device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuSensorModelObject(_entry, device);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных коммутационного устройства
			/// </summary>
			/// <param name="device">Коммутационное устройство</param>
			public AsuPlaceModelObject Switching(DbAsuSwitchingDevice device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuSwitchingModelObject(_entry, device);
			}

			/// <summary>
			/// Создаёт объект с модельными свойствами на данных управляющего устройства
			/// </summary>
			/// <param name="device">Управляющее устройство</param>
			public AsuPlaceModelObject Actuator(DbOpsExecutiveDevice device)
			{
				Guard.ThrowIf.Argument.IsNull(device);

				// вставляем объект
				return new AsuActuatorModelObject(_entry, device);
			}
		}
	}
}
