/*
 * Counts each floor fire zone part's detectors, leaving out ПЦН and Кнопка devices, and records
 * one error when there are more than 32 or one success otherwise. Every zone is checked, because
 * ZoneFilter returns true for all of them.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule.FireCheck
{
	internal sealed class OpsFireZoneLimitChecker : OpsFireZoneAlgorithmBaseCheck
	{
		public OpsFireZoneLimitChecker(IAcadNet net, OpsNetFireZones netFireZones)
			: base(net, netFireZones)
		{
			Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.FireSensorInZoneLimit);
			// Unlike the title in Text, NameOfCheck takes the separate description entry.
			NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.FireSensorInZoneLimitDescription);
		}

		protected override bool ZoneFilter(FloorFireRoomZonePart zone)
		{
			return true;
		}

		protected override void CheckZone(FloorFireRoomZonePart floorFireZone)
		{
			var firePointSensors = floorFireZone
				.Sensors
					.Count(x => x.Db.FirePointSensorType != Db.Enums.OpsFirePointSensorTypeEnum.ПЦН &&
						x.Db.FirePointSensorType != Db.Enums.OpsFirePointSensorTypeEnum.Кнопка);

			// The limit is exclusive: 32 detectors still pass, while 33 give an error that names
			// the room and zone and highlights the room contour.
			if (firePointSensors > 32)
			{
				var error = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.Помещение__0__1__СодержитБолее32Извещателей), floorFireZone.Room.Contour.RoomName, floorFireZone.ZoneName));

				error.AddErrorObj(floorFireZone.Room.Contour);

				ErrorList.Add(error);
				//Счетчик порождаемых объектов проверки
				CountErrorObject++;
			}
			else
			{
				//Счетчик порождаемых объектов проверки
				CountSuccObject++;
			}
		}
	}
}
