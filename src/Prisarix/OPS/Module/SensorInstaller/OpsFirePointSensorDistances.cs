/*
 * Picks a spacing table for point fire sensors by sensor type and reads it at the given mounting
 * height. Fire uses POINT_THERMAL, and Smoke and MultiCriteria share POINT_SMOKE.
 * SupportSensorType accepts exactly these three types.
 */
using System;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SensorInstaller;

[Component]
internal sealed class OpsFirePointSensorDistances : IOpsFirePointSensorDistances
{
    private readonly IOpsTableService _opsTableService;

    public OpsFirePointSensorDistances(IOpsTableService opsTableService)
    {
        Guard.ThrowIf.Argument.IsNull(opsTableService, nameof(opsTableService));

        _opsTableService = opsTableService;
    }

    public bool SupportSensorType(OpsFirePointSensorTypeEnum fpsType)
    {
        // Must stay in step with the switch in GetPointSensorDistances, because a type accepted
        // here but handled nowhere there ends in the exception below.
        if (fpsType is OpsFirePointSensorTypeEnum.Fire or OpsFirePointSensorTypeEnum.Smoke or OpsFirePointSensorTypeEnum.MultiCriteria)
        {
            return true;
        }

        return false;
    }

    public PointValue GetPointSensorDistances(OpsFirePointSensorTypeEnum fpsType, double heightInM)
    {
        PointTable? pointTable = null;

        switch (fpsType)
        {
            case OpsFirePointSensorTypeEnum.Fire:
                pointTable = _opsTableService.GetTable(OpsTableEnum.POINT_THERMAL) as PointTable;
                break;

            case OpsFirePointSensorTypeEnum.Smoke:
            case OpsFirePointSensorTypeEnum.MultiCriteria:
                pointTable = _opsTableService.GetTable(OpsTableEnum.POINT_SMOKE) as PointTable;
                break;
        }

        // Reached when the type has no case above, or when the service returns null or a table
        // that is not a PointTable, since the as-cast then yields null.
        if (pointTable == null)
        {
            throw new Exception(OpsCoreLocalizationDictionary.НеНайденаТаблица.GetLocalizedString());
        }

        return pointTable.GetValue(heightInM);
    }
}
