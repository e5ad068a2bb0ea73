/*
 * Base for checks that inspect master slot sockets: Check takes them from the network and hands
 * each one to the derived CheckSlotSocket. The helpers classify devices by their Db sensor type
 * and their fire system type. A sensor with no Db record counts as neither button nor sensor.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;

namespace Prisarix.OPS.CheckModule.FireCheck
{
	/// <summary>
	/// Чек по просмотру устройств на щлейфах
	/// </summary>
	internal abstract class OpsSlotSocketFireZoneBaseCheck : CaeBaseCheck
	{
		/// <summary>
		/// Shared with derived checks so they can look up the fire zones of devices found on a slot
		/// socket; it is never null after construction.
		/// </summary>
		protected readonly OpsNetFireZones NetFireZones;

		protected OpsSlotSocketFireZoneBaseCheck(IAcadNet net, OpsNetFireZones netFireZones)
			: base(net)
		{
			Guard.ThrowIf.Argument.IsNull(netFireZones, nameof(netFireZones));

			NetFireZones = netFireZones;
		}

		protected override void Check()
		{
			var masterSlotSockets = AcadNet.GetMasterSlotSockets();
			foreach (var slotSocket in masterSlotSockets)
			{
				CheckSlotSocket(slotSocket);
			}
		}

		protected abstract void CheckSlotSocket(IOpsSlotSocket slotSocket);

		/// <summary>
		///		Означает, что тип извещателя - кнопка
		/// </summary>
		protected bool IsButton(IOpsFirePointSensor sensor)
		{
			var fpDb = sensor.Db;
			if (fpDb == null)
				return false;

			if (fpDb.FirePointSensorType == OpsFirePointSensorTypeEnum.Кнопка)
				return true;

			return false;
		}


		/// <summary>
		///		Означает, что тип извещателя - датчик
		/// </summary>
		protected bool IsSensor(IOpsFirePointSensor sensor)
		{
			var fpDb = sensor.Db;
			if (fpDb == null)
				return false;

			//Датчик не должен быть ПЦН или кнопкой
			if (fpDb.FirePointSensorType == OpsFirePointSensorTypeEnum.Кнопка)
				return false;
			if (fpDb.FirePointSensorType == OpsFirePointSensorTypeEnum.ПЦН)
				return false;

			return true;
		}

		/// <summary>
		/// True for buttons and for every other typed detector except ПЦН; a sensor without Db is
		/// rejected.
		/// </summary>
		protected bool IsZoneFireDetector(IOpsFirePointSensor sensor)
		{
			if (IsSensor(sensor))
				return true;
			if (IsButton(sensor))
				return true;
			return false;
		}

		/// <summary>
		/// The Fire system type is required first. A point sensor then passes only as a button or
		/// zone detector, so a fire ПЦН gives false, while any fire device that is not a point
		/// sensor passes.
		/// </summary>
		protected bool IsZoneFireDevice(IOpsDeviceWithKzProtection device)
		{
			if (device.FireSecuritySystemType != OpsNotifierSystemTypeEnum.Fire)
				return false;

			var firePointSensor = device as IOpsFirePointSensor;
			if (firePointSensor != null)
			{
				if (IsButton(firePointSensor))
					return true;

				return IsZoneFireDetector(firePointSensor);
			}

			return true;
		}

		/// <summary>
		/// Возвращает true, если на шлейфе есть хотя бы одно устройство
		/// пожарной системы
		/// </summary>
		protected bool IsFireSlot(IReadOnlyList<IOpsDevice> list)
		{
			// Devices that are not IOpsDeviceWithKzProtection are skipped, so an empty list, or
			// one with only such devices, gives false.
			foreach (var device in list)
			{
				if (!(device is IOpsDeviceWithKzProtection dv)) continue;
				if (dv.FireSecuritySystemType == OpsNotifierSystemTypeEnum.Fire)
					return true;
			}
			return false;
		}
	}
}
