using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// Emprise d'un étage en espace feuille : étendue des objets et pièces du niveau
/// et des points de feuille fournis, élargie d'une marge de 10 m puis arrondie au
/// multiple de 10 m ; vide si le plan n'est pas le premier plan de son niveau.
/// </summary>
public static class PlanFloorOutline
{
    // Marge autour de l'emprise et pas de la grille, en millimètres.
    private const double Margin = 10000;
    private const double Grid = 10000;
    private const double GridTolerance = 1e-9;

    /// <summary>
    /// Emprise en espace feuille, rectangle de quatre points.
    /// </summary>
    public static ImmutableArray<PlanPoint> Of(
        SpatialModel model,
        DbSpatialPlan plan,
        ImmutableArray<int> papers,
        ImmutableArray<PlanPoint> sheetPoints)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(plan);

        var transform = PlanTransform.Of(plan);

        // Only the first plan of the level for the given papers gets an outline, so the floor is
        // drawn once even when several plans show it.
        if (plan.Level is not { } level
            || !transform.IsValid
            || model.Plans.FirstOf(level, papers)?.DbId != plan.DbId)
        {
            return ImmutableArray<PlanPoint>.Empty;
        }

        // The extent starts at the plan base point, so an empty level still gives a one-cell
        // outline around the base.
        double minX = transform.BaseX, maxX = transform.BaseX;
        double minY = transform.BaseY, maxY = transform.BaseY;

        // Model points are converted to sheet space here; sheetPoints are already in sheet space
        // and join unchanged.
        foreach (var point in LevelPoints(model, level).Select(point => transform.ToSheet(new PlanPose(point.X, point.Y, 0)))
            .Select(sheet => new PlanPoint(sheet.X, sheet.Y))
            .Concat(sheetPoints))
        {
            minX = Math.Min(minX, point.X);
            maxX = Math.Max(maxX, point.X);
            minY = Math.Min(minY, point.Y);
            maxY = Math.Max(maxY, point.Y);
        }

        // Marge et grille converties en unités de feuille.
        var margin = Margin * transform.UnitsPerMm;
        // At 0.01 units per mm, the 10 m margin and grid both become 100 sheet units.
        var grid = Grid * transform.UnitsPerMm;

        // Bounds of 130 to 470 with margin 100 and grid 100 widen to 30 and 570, then round out to
        // 0 and 600.
        var floorMinX = Down(minX - margin, grid);
        var floorMinY = Down(minY - margin, grid);
        var floorMaxX = Up(maxX + margin, grid);
        var floorMaxY = Up(maxY + margin, grid);

        return ImmutableArray.Create(
            new PlanPoint(floorMinX, floorMinY),
            new PlanPoint(floorMaxX, floorMinY),
            new PlanPoint(floorMaxX, floorMaxY),
            new PlanPoint(floorMinX, floorMaxY));
    }

    private static IEnumerable<PlanPoint> LevelPoints(SpatialModel model, DbSpatialLevel level)
    {
        foreach (DbSpatialPlace place in model.Places.On(level))
        {
            yield return new PlanPoint(place.X, place.Y);
        }

        foreach (DbSpatialRoom room in model.Rooms.On(level))
        {
            if (SpatialRooms.ContourOf(room) is { } contour)
            {
                foreach (PlanPoint point in contour.Points)
                {
                    yield return point;
                }
            }
        }
    }

    /// <summary>
    /// The tolerance keeps a value just under a grid line, from rounding error, from dropping a
    /// whole cell; 299.9999999999 floors to 300.
    /// </summary>
    private static double Down(double value, double grid) => Math.Floor(value / grid + GridTolerance) * grid;

    private static double Up(double value, double grid) => Math.Ceiling(value / grid - GridTolerance) * grid;
}
