using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports;
using Prisarix.OPS.Reports.GuardAnnuciatorReport;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.AddIn.Reports.AddressTable;

/// <summary>
/// Rebuilds the address table from the current drawing: one row per addressable device, grouped by
/// building and floor, each device with the room it stands in.
/// </summary>
internal sealed class OpsAddressTableUpdateCmd : DocReportCommand<OpsAddressTableReport>
{
    private readonly IAcadNetFactory _netFactory;

    public OpsAddressTableUpdateCmd(ICaeApplication caeApplication,
                                    IMessageBox messageBoxOutput,
                                    IDocReportSettingsService docReportSettings,
                                    IAcadNetFactory netFactory)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

        _netFactory = netFactory;
    }

    /// <inheritdoc />
    public override void DoImpl()
    {
        List<OpsAddressTableRecord> records = GetRecords();

        var builder = new DocBuilder();
        DocumentObject.Report = builder.BuildDocument(records, GetPattern(), DocumentTypeName);
        DocumentObject.OnChange();
    }

    private List<OpsAddressTableRecord> GetRecords()
    {
        // A fresh net is loaded on every update, so the table shows the drawing as it is now.
        IAcadNet net = _netFactory.NewNet();
        net.Load();

        var util = new BuildingsEquipmentUtil();
        util.BuildData(net);

        var records = new List<OpsAddressTableRecord>();
        foreach (KeyValuePair<int, BuildingsEquipmentUtil.BuildingData> building in util.Buildings)
        {
            // The first listed floor of a building names the building as well, later ones only the floor.
            bool isFirst = true;
            foreach (KeyValuePair<int, BuildingsEquipmentUtil.FloorData> floor in building.Value.Floors)
            {
                string heading = isFirst
                    ? string.Format(OpsAddinLocalizationDictionary.Здание_0__Этаж_1_0.GetLocalizedString(), building.Key, floor.Key)
                    : string.Format(ObjectLibCoreLocalizationDictionary.Этаж_0.GetLocalizedString(), floor.Key);

                var floorRecords = new List<OpsAddressTableRecord>();
                foreach (BuildingsEquipmentUtil.RoomData room in floor.Value.Rooms)
                {
                    AddDeviceRecords(room.RoomDevices, room.RoomContour, floorRecords);
                }

                // Devices on the floor but in no room follow the room devices, without a room.
                AddDeviceRecords(floor.Value.FloorObjects, null, floorRecords);

                // A floor without addressable devices leaves no heading.
                if (floorRecords.Count > 0)
                {
                    isFirst = false;
                    records.Add(new OpsAddressTableRecord { Name = heading });
                    records.AddRange(floorRecords);
                }
            }
        }

        // Devices outside every area contour come last, under the unconnected-equipment heading.
        var withoutContour = new List<OpsAddressTableRecord>();
        AddDeviceRecords(util.WithoutAreaContour, null, withoutContour);
        if (withoutContour.Count > 0)
        {
            records.Add(new OpsAddressTableRecord
            {
                Name = OpsAddinLocalizationDictionary.НеподключенноеОборудование.GetLocalizedString()
            });
            records.AddRange(withoutContour);
        }

        return records;
    }

    /// <summary>
    /// Adds a row for each addressable device of <paramref name="objects"/>; other objects are
    /// skipped.
    /// </summary>
    private static void AddDeviceRecords(IEnumerable<IAcadObject> objects, RoomContour room, List<OpsAddressTableRecord> records)
    {
        foreach (IAcadObject obj in objects)
        {
            if (obj is IOpsDevice device && IsAddressable(device))
            {
                records.Add(new OpsAddressTableRecord { Device = device, Contour = room });
            }
        }
    }

    /// <summary>
    /// A device takes addresses on its loop when its catalogue record says it is an addressable
    /// device.
    /// </summary>
    private static bool IsAddressable(IOpsDevice device) =>
        device.Db is IAddressDevice { AddressType: OpsAddressAnnunciatorTypeEnum.AddressDevice };
}
