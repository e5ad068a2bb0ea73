/*
 * Row of the remote start device table. Each string property marked with
 * RemoteStartDeviceTableField is a report column whose header text comes from the given
 * localization key. The class-level RemoteStartDeviceTable attribute links the row type to its
 * pattern item.
 */
using Prisarix.CAE.Localization;
using Prisarix.OPS.AddIn.Localization;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    [RemoteStartDeviceTable]
    public sealed class RemoteStartDeviceTableRecord
    {
        [RemoteStartDeviceTableField(Text = CaeProjectLocalizationDictionary.FireZone)]
        public string FireZone { get; set; }
        [RemoteStartDeviceTableField(Text = CaeProjectLocalizationDictionary.FireZoneType)]
        public string FireZoneType { get; set; }
        [RemoteStartDeviceTableField(Text = CaeProjectLocalizationDictionary.FireZoneRoomNumbers)]
        public string FireZoneRoomNumbers { get; set; }
        [RemoteStartDeviceTableField(Text = Prisarix.PlatformLocalizationDictionary.Designation)]
        public string Designation { get; set; }
        [RemoteStartDeviceTableField(Text = OpsAddinLocalizationDictionary.ТипУДП)]
        public string DeviceType { get; set; }
        [RemoteStartDeviceTableField(Text = CaeProjectLocalizationDictionary.RoomNumber)]
        public string RoomNumber { get; set; }
    }
}
