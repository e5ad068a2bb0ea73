/*
 * Turns a net's area hierarchy into a flat, read-only list of zone areas. Build walks each
 * territory, using its name or a dash when the name is blank, and collects that territory's zones.
 * Zones without a territory come last, under the localized "territory not defined" name.
 * CollectZones adds each zone before recursing into its nested zones, so the list is in
 * depth-first pre-order and nested zones carry their parent's territory name. Fire protection
 * zones are read from an extension on each zone's contour.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.OPS.Module.FireProtectionZone;

[ Component ]
public sealed class OpsZoneAreaModelBuilder : IOpsZoneAreaModelBuilder
{
    public OpsZoneAreaModel Build ( IAcadNet net )
    {
        Guard.ThrowIf.Argument.IsNull ( net, nameof ( net ) );

        // The hierarchy is rebuilt from the net on every call; nothing is kept between calls.
        AreaHierarchyModel areaHierarchyModel = new AreaHierarchyBuilder ( net ).Build ();

        var zonesBuilder = ConstantList.CreateBuilder<OpsZoneArea> ();

        foreach ( TerritoryEntry territoryEntry in areaHierarchyModel.TerritoryEntries )
        {
            string territoryName = GetTerritoryName (
                territoryEntry.Territory,
                fallbackName: "-" );

            CollectZones (
                territoryEntry.ZoneEntries,
                territoryName,
                zonesBuilder );
        }

        string standaloneTerritoryName = LocalizationManagerExtension.GetLocalizedString ( OpsCoreLocalizationDictionary.TerritoryNotDefined );

        CollectZones (
            areaHierarchyModel.StandaloneZoneEntries,
            standaloneTerritoryName,
            zonesBuilder );

        return new OpsZoneAreaModel ( zonesBuilder.MoveToConstant () );
    }

    private static void CollectZones (
        IReadOnlyList<ZoneEntry> zoneEntries,
        string territoryName,
        ConstantList<OpsZoneArea>.Builder zones )
    {
        foreach ( ZoneEntry zoneEntry in zoneEntries )
        {
            // Each area wraps a single contour, the zone itself, so CollectFireZones sees a
            // one-item list.
            var contours = ConstantList.Create<IBimZoneAreaContour> ( zoneEntry.Zone );

            zones.Add (
                new OpsZoneArea (
                    Contours: contours,
                    ZoneName: zoneEntry.Zone.Name,
                    TerritoryName: territoryName,
                    FireZones: CollectFireZones ( contours )
                )
            );

            // Example: territory T with zone A that contains zone B yields A and then B, and both
            // carry T's name.
            CollectZones (
                zoneEntry.ZoneEntries,
                territoryName,
                zones );
        }
    }
    private static ConstantList<OpsZoneFireProtectionZone> CollectFireZones ( ConstantList<IBimZoneAreaContour> contours )
    {
        var builder = ConstantList.CreateBuilder<OpsZoneFireProtectionZone> ();

        foreach ( IBimZoneAreaContour contour in contours )
        {
            // Contours without the extension add nothing, so a zone can have an empty FireZones
            // list.
            if ( contour.TryGetExtension<IOpsFireProtectionZoneExtension> ( out var extension ) )
            {
                foreach ( FireProtectionZone fireProtectionZone in extension.FireZones )
                {
                    builder.Add ( new OpsZoneFireProtectionZone(fireProtectionZone, contour));
                }
            }
        }

        return builder.MoveToConstant ();
    }
    private static string GetTerritoryName (
        IBimTerritoryAreaContour territory,
        string fallbackName )
    {

        // Null, empty or whitespace-only names count as missing, and the fallback is shown
        // instead.
        return string.IsNullOrWhiteSpace ( territory.Name )
            ? fallbackName
            : territory.Name;
    }
}
