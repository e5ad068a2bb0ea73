/*
 * Lays point entities out on a grid inside a rectangular zone, splitting the zone's width into
 * rows and then placing entities along each row. Row bands come from RowWidthGenerator. The entity
 * spacing along the rows comes from the widest band and the cover radius.
 * PointEntityRowGridCoordinatesGenerator places entities in every band of a fresh EntitiesGrid,
 * and the grid returns the final points. A layout with rows as wide as the entity spacing is
 * always built. When the install data allows wider rows, a second layout with wider rows is also
 * built, and whichever needs fewer entities is returned.
 */
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller;

internal sealed class PointEntityGridCoordinatesGenerator
{
    /// <summary>
    /// The distances are read once here. The row generator and the width generator share one
    /// quantizer, so every quantized value in a grid falls on the same step.
    /// </summary>
    public PointEntityGridCoordinatesGenerator(IEntityToRectZoneInstallData data, bool isDoubleCover,
        Quantizer quantizer)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(quantizer);
        _data = data;
        _entityDistances = data.GetPointEntityDistances();
        _quantizer = quantizer;
        _rowGridCoordinatesGenerator = new PointEntityRowGridCoordinatesGenerator(isDoubleCover, _quantizer);
        _distanceGenerator = new RowWidthGenerator(_quantizer);
    }

    public IReadOnlyList<Point3d> GetEntityCoordinates()
    {
        // With row width equal to BetweenEntities, GetHalfEntityRectLength gives half of that same
        // distance in the wider mode. Each entity then gets a square cell, for example 4.243 by
        // 4.243 when CoverRadius is 3.
        var lessWidth = GetLessWidth();
        var coordinatesWithLessWidth = GetEntityCoordinatesWithRowWidth(lessWidth);
        if (_data.AllowWiderRowDistanceThenEntityDistance == false)
        {
            return coordinatesWithLessWidth;
        }
        var largerWidth = GetLargerWidth();
        var coordinatesWithLargerWidth = GetEntityCoordinatesWithRowWidth(largerWidth);
        // Ties keep the narrower-row layout, so the wider layout is used only when it needs
        // strictly fewer entities.
        return coordinatesWithLessWidth.Count <= coordinatesWithLargerWidth.Count
            ? coordinatesWithLessWidth
            : coordinatesWithLargerWidth;
    }
    
    private double GetLargerWidth()
    {
        var r = _entityDistances.CoverRadius;
        var entityRectWidth = _entityDistances.BetweenEntities / WidthDivisor;
        // This is the chord of the cover circle at a distance of BetweenEntities/8 from its
        // centre. For CoverRadius 3, BetweenEntities is 4.243, so the distance is 0.530 and the
        // row width is 2·sqrt(9 − 0.281) ≈ 5.906. MaxEntityAllowedDistance, when set, caps it.
        var rowWidth = 2 * Math.Sqrt(r * r - entityRectWidth * entityRectWidth);
        var maxAllowedDistance = _data.MaxEntityAllowedDistance;
        if (maxAllowedDistance != null && maxAllowedDistance < rowWidth)
        {
            return maxAllowedDistance.Value;
        }
        return rowWidth;
    }

    private double GetLessWidth() => _entityDistances.BetweenEntities;   

    private IReadOnlyList<Point3d> GetEntityCoordinatesWithRowWidth(double rowW)
    {
        var grid = new EntitiesGrid(_data);
        SetGridRows(grid, rowW);
        // The half-length is taken from the widest band and applied to every row, so even the
        // widest band stays inside the cover radius.
        var maxRow = grid.Rows.MaxBy(r => r.RowWidth);
        var halfEntityRectLength = GetHalfEntityRectLength(maxRow);
        foreach (var row in grid.Rows)
        {
            _rowGridCoordinatesGenerator.SetEntitiesInRow(row, halfEntityRectLength);
        }
        return grid.GetGridCoordinates();
    }

    private void SetGridRows(EntitiesGrid grid, double maxW)
    {
        // A zone no wider than the quantized row width gets one band. Its width is rounded up to
        // an even number of quanta, so the row centre, at half the band, stays on the quant grid.
        if (grid.Width <= _quantizer.Floor(maxW / 2.0) * 2.0)
        {
            grid.AddRow(new EntitiesGridRow(grid.Length, _quantizer.Ceil(grid.Width / 2) * 2));
            return;
        }
        var parameters = new PlacementParameters(Length: grid.Width, PlacementDistance: maxW,
            Margin: maxW);
        // The generated values are band boundaries across the zone width. For width 10, row width
        // 4.243 and a quant of 0.01, they are 3.34 and 6.68, which give bands of 3.34, 3.34 and
        // 3.32.
        var coordinates = _distanceGenerator.GeneratePositions(parameters);
        grid.AddRow(new EntitiesGridRow(grid.Length, coordinates[0]));
        for (var i = 0; i < coordinates.Count - 1; i++)
        {
            grid.AddRow(new EntitiesGridRow(grid.Length, coordinates[i + 1] - coordinates[i]));
        }
        // The last band covers what is left after the last boundary, rounded up to an even number
        // of quanta.
        grid.AddRow(new EntitiesGridRow(grid.Length, _quantizer.Ceil((grid.Width - coordinates.Last()) / 2.0) * 2.0));
    }
    
    private double GetHalfEntityRectLength(EntitiesGridRow gridRow)
    {
        if (_data.AllowWiderRowDistanceThenEntityDistance == false)
        {
            return _entityDistances.BetweenEntities / 2;
        }
        var r = _entityDistances.CoverRadius;
        var rowLength = gridRow.RowWidth / 2;
        // The result is the half-chord at the band's half-width. For r = 3 and a band of 5.906 it
        // is about 0.53, while a band of 4.243 gives 2.121.
        var tgtLength = Math.Sqrt(r * r - rowLength * rowLength);
        var maxAllowedDistance = _data.MaxEntityAllowedDistance;
        if (maxAllowedDistance.HasValue && maxAllowedDistance < 2 * tgtLength)
        {
            return maxAllowedDistance.Value / 2.0;
        }
        return tgtLength;
    }
    
    private readonly IEntityToRectZoneInstallData _data;
    private readonly PointValue _entityDistances;
    private readonly PointEntityRowGridCoordinatesGenerator _rowGridCoordinatesGenerator;
    private readonly Quantizer _quantizer;
    private readonly RowWidthGenerator _distanceGenerator;
    /// <summary>
    /// The divisor is 8, so GetLargerWidth measures the chord at one eighth of BetweenEntities.
    /// </summary>
    private const double WidthDivisor = 2.0 * 4.0;
}
