/*
 * Attaches an editable minimum emergency-lighting operating time to floor contours, and gives room
 * contours a shortcut to their LumRoomData. The value starts at 1 and refuses negatives. The
 * static helper looks up an IElRoomExtension on the contour and returns its LumRoomData, or null
 * when no such extension is attached.
 */
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.ESN.ElContours;

[ObjectExtension(typeof(ScsFloorContour), ApplicationTypeEnum.Electrica)]
[UgoType(3111, Text = ElsLocalizationDictionary.ElectricPowerPlanContourColumnsAndBeamsForceLines, Version = Version)]
public sealed class ElFloorContourExtension : AcadData
{
    public const int Version = 3;

    private double _minimumOperatingTimeForEmergencyLighting = 1;

    public ElFloorContourExtension(IAcadNet net) : base(net)
    {
    }

    [UgoProperty]
    [PropertyOrder(100)]
    [Property(Text = ElsLocalizationDictionary.MinTimeOfEmergencyLighting,
        Category = WireCommonLocalizationDictionary.Category_LightingCalc)]
    public double MinimumOperatingTimeForEmergencyLighting
    {
        get => _minimumOperatingTimeForEmergencyLighting;
        set
        {
            // Negative values are dropped silently: setting -2 keeps the previous value, while 0
            // is accepted.
            if (value >= 0)
            {
                _minimumOperatingTimeForEmergencyLighting = value;
            }
        }
    }
}

public static class ElRoomContourExtensions
{
    public static ScsLumRoomData? LumRoomData(this IRoomContour roomContour)
    {
        // The explicit cast throws if the contour does not also implement IExtensionableObject.
        var extension = ((IExtensionableObject)roomContour).GetExtension<IElRoomExtension>();
        return extension?.LumRoomData;
    }
}
