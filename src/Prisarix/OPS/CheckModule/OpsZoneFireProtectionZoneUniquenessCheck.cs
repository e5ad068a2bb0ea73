/*
 * Reports zones that contain more than one fire protection zone contour of the same type. Each run
 * builds the zone model from the network through the injected builder, then groups each zone's
 * fire zone contours by their ZoneType string. Every type used more than once produces one error
 * listing all of its contours, and each zone adds one to either the error count or the success
 * count.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;

namespace Prisarix.OPS.CheckModule;

/// <summary>
/// Проверка on the uniqueness of the fire protection zone types within a zone.
/// </summary>
public sealed class OpsZoneFireProtectionZoneUniquenessCheck : CaeBaseCheck
{
    private readonly IOpsZoneAreaModelBuilder _areaModelBuilder;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="net">Сеть.</param>
    /// <param name="areaModelBuilder">Строитель модели зоны.</param>
    public OpsZoneFireProtectionZoneUniquenessCheck(IAcadNet net, IOpsZoneAreaModelBuilder areaModelBuilder) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(areaModelBuilder);
        _areaModelBuilder = areaModelBuilder;
        Text = OpsCoreLocalizationDictionary.UniqueFireProtectionZoneCheckName.GetLocalizedString();
        NameOfCheck = OpsCoreLocalizationDictionary.UniqueFireProtectionZoneCheckDescription.GetLocalizedString();
    }

    /// <inheritdoc/>
    protected override void Check()
    {
        // The model is rebuilt on every run of Check, so it reflects the current state of the
        // network.
        foreach (var area in _areaModelBuilder.Build(AcadNet).Zones)
        {
            CheckZone(area);
        }
    }

    private void CheckZone(OpsZoneArea area)
    {
        var usages = CollectUsages(area);
        var hasViolation = false;

        foreach (var usage in usages)
        {
            // A type used only once is allowed.
            if (usage.Value.Count <= 1)
            {
                continue;
            }

            // For types A, A and B, one error is raised for A with its two contours, and the zone
            // is counted once as an error.
            hasViolation = true;
            var errorObject =
                new CaeCheckErrorObj(string.Format(
                    OpsCoreLocalizationDictionary.UniqueFireProtectionZoneCheckErrorName_SameType
                        .GetLocalizedString(),
                    area.ZoneName, usage.Key));

            foreach (var contour in usage.Value)
            {
                errorObject.AddErrorObj(contour);
            }

            ErrorList.Add(errorObject);
        }

        if (hasViolation)
        {
            CountErrorObject++;
        }
        else
        {
            CountSuccObject++;
        }
    }

    private static Dictionary<string, List<IBimZoneAreaContour>> CollectUsages(OpsZoneArea area)
    {
        // Type names are compared ordinally, so names that differ only in case count as different
        // types.
        Dictionary<string, List<IBimZoneAreaContour>> usages = new(StringComparer.Ordinal);
        foreach (var zone in area.FireZones)
        {
            var name = zone.Zone.ZoneType;
            var list =
                usages.GetOrAdd<string, List<IBimZoneAreaContour>>(name, []);
            list.Add(zone.Contour);
        }

        return usages;
    }
}
