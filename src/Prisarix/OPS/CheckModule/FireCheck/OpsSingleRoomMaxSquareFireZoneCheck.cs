/*
 * Flags a single-room floor fire zone whose room part has a calculated area above 2000. Zones with
 * zero or several room parts are skipped and touch neither counter.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule.FireCheck
{
	/// <summary>
	/// Проверка максимальной площади извещателя в рамках ЗКПС одного помещения
	/// </summary>
	internal sealed class OpsSingleRoomMaxSquareFireZoneCheck : OpsFireZoneBaseCheck
	{
		public OpsSingleRoomMaxSquareFireZoneCheck(IAcadNet net, OpsNetFireZones netFireZones)
			: base(net, netFireZones)
		{
			Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.FireProtectAreaMaxSquareCheck);
			NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.FireProtectAreaMaxSquareCheck);
		}

		protected override void CheckZone(FloorFireZone floorFireZone)
		{
			Guard.ThrowIf.Argument.IsNull(floorFireZone, nameof(floorFireZone));

			var roomsCount = floorFireZone.RoomZoneParts.ToList().Count;

			//Нужно проверять только те ЗКПС у которых 1 помещение
			if (roomsCount != 1)
				return;

			// The count was just checked to be exactly one, so First finds that single part.
			var roomPart = floorFireZone.RoomZoneParts.First();
			Guard.ThrowIf.Variable.IsNull(roomPart, nameof(roomPart));

			// The bound is inclusive: an area of exactly 2000 passes and 2000.5 fails. On failure
			// the error names the room and zone and highlights the room contour.
			if (roomPart.CalculateArea() <= 2000.0)
			{
				//Счетчик порождаемых объектов проверки
				CountSuccObject++;
				return;
			}

			var error = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.Помещение__0__ЗКСПС__1__Больше_2000м2), roomPart.Room.Contour.RoomName, roomPart.ZoneName));
			error.AddErrorObj(roomPart.Room.Contour);

			ErrorList.Add(error);

			//Счетчик порождаемых объектов проверки
			CountErrorObject++;
		}
	}
}
