/*
 * Holds a fire zone label and a sensor calculation method for one rectangular placement zone at
 * one install place. OpsRoomFireZonePrpWrapper finds entries in the room's CustomFireZones by
 * RectZoneName together with InstallPlace. Both name properties start empty rather than null.
 */
using Prisarix.Acad;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.OpsContours;

[UgoType((int)OpsElementType.ListСещ, Text = ObjectLibOpsLocalizationDictionary.ОпциюЭтойКомнате, Version = Version) ]
public sealed class OpsRoomFireZone : AcadData
{
    public const int Version = 4;

    [UgoProperty]
    public string RectZoneName { get; set; } = string.Empty;

    [UgoProperty]
    public string FireZoneName { get; set; } = string.Empty;

    public OpsRoomFireZone(IAcadNet net) : base(net)
    {
    }

    [UgoProperty]
    public OpsFpsInstPlace InstallPlace { get; set; }

    [UgoProperty]
    public OpsFpInstallAlgorithms FireSensorAlgorithm { get; set; }
}
