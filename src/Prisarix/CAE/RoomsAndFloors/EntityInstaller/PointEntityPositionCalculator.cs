/*
 * Turns install data for a rectangular zone into a list of EntityInstData. It first decides how
 * many entities must cover each point: zero, one, or two. Zero yields an empty list, and one
 * yields a single-cover grid. For two, the "twin point" method duplicates the single grid with
 * offsets of plus and minus half of OffsetDistance, and any other method uses a double-cover grid.
 * Every path ends in ConvertToEntityPositions, which applies the offsets and scales the values to
 * millimetres.
 */
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

[Component]
internal class PointEntityPositionCalculator: IPointEntityPositionCalculator
{
    public IReadOnlyList<EntityInstData> GetPositions(IEntityToRectZoneInstallData installData, Quantizer quantizer
        , bool doubleCover, double offset = 0)
    {
        Guard.ThrowIf.Argument.IsNull(installData);
        // This count selects the layout strategy below, and only the values 0, 1 and 2 are
        // possible.
        var entitiesToCoverPoint = GetEntitiesCountToCoverPoint(installData, doubleCover);
        if (entitiesToCoverPoint == 0)
        {
            return new List<EntityInstData>();
        }
        if (entitiesToCoverPoint == 1)
        {
            return GetPositionsSingleModeGridInstall(installData, quantizer, offset);
        }
        // For two entities per point, the install method chooses between pairing each grid point
        // and building a denser double-cover grid.
        if (installData.TwinEntitiesInstallMethod == TwinInstallMethod.Point)
        {
            return GetPositionsTwinModeOnePointInstall(installData, quantizer, offset);
        }
        return GetPositionsTwinModeGridInstall(installData, quantizer, offset);
    }

    private int GetEntitiesCountToCoverPoint(IEntityToRectZoneInstallData installData, bool doubleCover)
    {
        var coveredPoints = installData.GetPointEntitiesToCoverZone();
        // A zone reported as needing one entity becomes two when double cover is asked for. A zone
        // needing two stays at two whatever the flag says. Any value other than 0, 1 or 2 throws
        // ArgumentOutOfRangeException.
        switch (coveredPoints)
        {
            case 1:
                return doubleCover == false
                    ? coveredPoints
                    : coveredPoints * 2;
            case 2:
                return 2;
            case 0:
                return 0;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private IReadOnlyList<EntityInstData> GetPositionsSingleModeGridInstall(IEntityToRectZoneInstallData data,
        Quantizer quantizer, double offset)
    {
        var entityCoordinates = new PointEntityGridCoordinatesGenerator(data, isDoubleCover: false, quantizer);
        var sameGridCoordinates = entityCoordinates.GetEntityCoordinates();
        return ConvertToEntityPositions(data, sameGridCoordinates, offset, 0.0);
    }

    private IReadOnlyList<EntityInstData> GetPositionsTwinModeGridInstall(IEntityToRectZoneInstallData data
        , Quantizer quantizer, double offset)
    {
        var entityCoordinates = new PointEntityGridCoordinatesGenerator(data, isDoubleCover: true, quantizer);
        var twinGridCoordinates = entityCoordinates.GetEntityCoordinates();
        return ConvertToEntityPositions(data, twinGridCoordinates, offset, 0.0);
    }

    private IReadOnlyList<EntityInstData> GetPositionsTwinModeOnePointInstall(IEntityToRectZoneInstallData data,
        Quantizer quantizer, double offset)
    {
        // Both twin rows share one single-cover grid, so the entities are paired point for point
        // and differ only in the height offset.
        var entityCoordinates = new PointEntityGridCoordinatesGenerator(data, isDoubleCover: false, quantizer);
        var sameGridCoordinates = entityCoordinates.GetEntityCoordinates();
        var rowUpperCoordinates = ConvertToEntityPositions(data, sameGridCoordinates, offset,
            data.OffsetDistance / 2.0);
        var rowBottomCoordinates = ConvertToEntityPositions(data, sameGridCoordinates, offset,
            -data.OffsetDistance / 2.0);
        // Upper entries come first. Union drops any lower entry that compares equal to one already
        // added, under EntityInstData's default equality.
        return rowUpperCoordinates.Union(rowBottomCoordinates).ToList();
    }

    private IReadOnlyList<EntityInstData> ConvertToEntityPositions(IEntityToRectZoneInstallData rectData
        , IReadOnlyList<Point3d> entitiesPositions, double widthOffset, double heightOffset)
    {
        // The width offset moves entities along the zone's longer side and the height offset along
        // the shorter side. When ZoneLength < ZoneWidth, the width offset goes to X; otherwise it
        // goes to Y.
        var isWidthBiggerThanLength = rectData.ZoneLength < rectData.ZoneWidth;
        var worldPositions = new List<EntityInstData>();
        var bE = rectData.GetPointEntityDistances().BetweenEntities;
        // For BetweenEntities of 4.243 this gives 3.0, which matches the cover radius that
        // PointValue derives from the same distance.
        var vertexDist = bE / Math.Sqrt(2.0);
        var isOffset = Math.Abs(widthOffset) + Math.Abs(heightOffset) > 0;
        foreach (var positionFromPoint in entitiesPositions)
        {
            var x = positionFromPoint.X;
            var y = positionFromPoint.Y;
            if (isOffset)
            {
                if (isWidthBiggerThanLength)
                {
                    x += widthOffset;
                    y += heightOffset;
                }
                else
                {
                    y += widthOffset;
                    x += heightOffset;
                }
            }
            // Grid values are in metres, the same units as Quantizer works in. Multiplying by 1000
            // turns them into millimetres.
            x *= 1000;
            y *= 1000;
            // A non-zero height offset occurs only on the twin-point path, so only those entries
            // are marked Twin. The double-cover grid passes 0 and stays Default.
            var install = new EntityInstData(x, y, vertexDist)
            {
                InstallationType = heightOffset.EqualsWithEpsilon(0)
                    ? EntityInstallTypeEnum.Default
                    : EntityInstallTypeEnum.Twin
            };
            worldPositions.Add(install);
        }
        return worldPositions;        
    }
}
