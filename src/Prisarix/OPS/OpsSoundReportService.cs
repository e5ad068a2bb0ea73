/*
 * Builds report rows for sound notifiers. BuildingsEquipmentUtil groups the net's equipment into
 * buildings, floors and rooms. Each room device that is an IOpsNotifier of the remote, main-unit
 * or additional-unit type becomes one row, carrying the room contour and a localized building
 * group name. Rows come out in the iteration order of buildings, floors, rooms and devices,
 * because no sorting happens here.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports;
using Prisarix.OPS.Reports.GuardAnnuciatorReport;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS
{
    public class OpsSoundReportService
    {
        public static List<OpsSoundAlarmRoomRecord> GetRecords(IAcadNet net)
        {
            var buildingsDict = new BuildingsEquipmentUtil();
            buildingsDict.BuildData(net);
            var opsSoundRoomRecordList =new OpsSoundAlarmRoomRecordTable();

            var records = new List<OpsSoundAlarmRoomRecord>();
           

            foreach (var recordBuilding in buildingsDict.Buildings)
            {
                // Computed once per building: the localized text serves as a composite format
                // string, with the building key as its only argument.
                string groupName =string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.NumberedBuildingGroup), recordBuilding.Key);
                foreach (var recordFloor in recordBuilding.Value.Floors)
                {
                    foreach (var recordRoom in recordFloor.Value.Rooms)
                    {
                        foreach (var roomDevice in recordRoom.RoomDevices)
                        {
                            if (roomDevice is IOpsNotifier notifier && IsSoundNotifier(notifier))
                            {
                                var roomRecord = opsSoundRoomRecordList.NewRecord(notifier);
                                roomRecord.Contour = recordRoom.RoomContour;
                                roomRecord.BuildingGroup = groupName;
                                records.Add(roomRecord);
                            }
                        }
                    }
                }
            }
            return records;
        }

        private static bool IsSoundNotifier(IOpsNotifier notifier)
        {
            // A notifier with no Db yields null, which falls to the default case and is not
            // treated as a sound notifier.
            var res = notifier.Db?.NotifierType;
            bool value;
            switch (res)
            {
                case OpsNotifierTypeEnum.Remote:
                case OpsNotifierTypeEnum.MainUnit:
                case OpsNotifierTypeEnum.AdditionallyUnit:
                    value = true;
                    break;
                default:
                    value = false;
                    break;
            }

            return value;
        }
    }
}
