using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule.FireCheck
{
	/// <summary>
	///		Проверка неадресного радиального шлейфа на наличие извещателей,
	///		принадлежащих разным зкпс, а также на одновременное наличие
	///		ручных и точечных извещателей
	/// </summary>
	internal sealed class OpsNotAddressRadialSlotSocketFireZoneCheck : OpsSlotSocketFireZoneBaseCheck
	{
		public OpsNotAddressRadialSlotSocketFireZoneCheck(IAcadNet net, OpsNetFireZones netFireZones)
			: base(net, netFireZones)
		{
			Guard.ThrowIf.Argument.IsNull(netFireZones, nameof(netFireZones));

			Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.FireCheckNotAdressRadialBusCheck);
			NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.FireCheckNotAdressRadialBusCheck);
		}

		/// <summary>
		/// Only non-addressed loops are checked, and on them detectors must all be of one kind and
		/// all belong to one zone.
		/// </summary>
		protected override void CheckSlotSocket(IOpsSlotSocket slotSocket)
		{
			//Берем неадресный шлейф
			if (slotSocket.AddressType != OpsAddressTypeEnum.None)
				return;

			// Collects devices along the whole loop, nested ones included, before filtering.
			var slaveDevices = slotSocket.GetSlaveDevicesByNumberDeep(true);
			if (slaveDevices.Count == 0)
				return;

			var firePointSensors = slaveDevices.OfType<IOpsFirePointSensor>().Where(IsZoneFireDetector).ToList();

			//На шлейфе нет ПИ
			if (firePointSensors.Count == 0)
				return;

			//Если на шлейфе нет устройств пожарной системы, то пропускаем
			if (!IsFireSlot(slaveDevices))
				return;

			var hasButton = firePointSensors.Any(IsButton);
			var hasSensor = firePointSensors.Any(IsSensor);

			//На радиальном шлейфе есть одновременно ручные извещатели и
			// обычные точечные извещатели
			if (hasSensor && hasButton)
			{
				ShowHasButtonAndSensorOnTheSameSlotSocketError(slotSocket, firePointSensors);
				return;
			}
			//На шлейфе есть ПИ в нескольких зкпс
			var zones = NetFireZones.GetFireZoneForSensor(firePointSensors);
			// Detectors that share one zone yield one entry, so only a real split across zones
			// gives more than one.
			if (zones.Count > 1)
			{
				ShowSeveralZonesOnTheSameSlotSocketError(slotSocket, zones, firePointSensors);
			}
		}

		private void ShowHasButtonAndSensorOnTheSameSlotSocketError(IOpsSlotSocket slotSocket, IReadOnlyList<IOpsFirePointSensor> firePointSensors)
		{
			// The loop must belong to a device, because its label goes into the message; otherwise
			// the guard throws.
			var device = slotSocket.ParentObject as IOpsDevice;
			Guard.ThrowIf.Variable.IsNull(device, nameof(device));

			var error = string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.НеадресныйШлейф__0__Устройства__1__СодержитРучныеИТочечныеИзвещатели), slotSocket.Name, device.Label);
			var checkErrorObject = new CaeCheckErrorObj(error);
			firePointSensors.ForEach(fps => { checkErrorObject.AddErrorObj(fps); });
			ErrorList.Add(checkErrorObject);

			//Счетчик порождаемых объектов проверки
			CountErrorObject++;
		}

		private void ShowSeveralZonesOnTheSameSlotSocketError(IOpsSlotSocket slotSocket, IReadOnlyList<FloorFireZone> zones, IReadOnlyList<IOpsFirePointSensor> firePointSensors)
		{
			//Формируем строку перечня всех зон(их имен) к которым принадлежат ПИ на шлейфе
			var zonesString = string.Empty;
			// Builds a comma-separated list of the zone names for the message.
			foreach (var zone in zones)
			{
				if (zonesString.IsEmpty())
					zonesString = zone.ZoneName;
				else
					zonesString += ", " + zone.ZoneName;
			}

			var device = slotSocket.ParentObject as IOpsDevice;
			Guard.ThrowIf.Variable.IsNull(device, nameof(device));

			var error = string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.НеадресныйШлейф__0__Устройства__1__СодержитИзвещателиИзНесколькихЗонЗКСПС__2), slotSocket.Name, device.Label, zonesString);
			var checkErrorObject = new CaeCheckErrorObj(error);
			firePointSensors.ForEach(fps => { checkErrorObject.AddErrorObj(fps); });
			ErrorList.Add(checkErrorObject);

			//Счетчик порождаемых объектов проверки
			CountErrorObject++;
		}
	}
}
