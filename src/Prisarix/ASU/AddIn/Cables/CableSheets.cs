using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Листы кабельных схем: этаж листа и размещения на первых планах уровней.
/// </summary>
public sealed class CableSheets
{
    private readonly SpatialModel _spatial;
    private readonly ImmutableArray<int> _papers;
    private readonly ConstantDictionary<Prisarix.ObjectLib.Spatial.SpatialKey, SheetPlace> _sheetOfPlace;

    public CableSheets(SpatialModel spatial, ImmutableArray<int> papers)
    {
        Guard.ThrowIf.Argument.IsNull(spatial);

        _spatial = spatial;
        _papers = papers;
        _sheetOfPlace = SheetOfPlace(spatial, papers);
    }

    /// <summary>
    /// Этаж листа: первый ли он план своего уровня среди листов. Лист без уровня - <see cref="SheetFloor.NoLevel"/>.
    /// </summary>
    public SheetFloor FloorOf(int paperId)
    {
        // A sheet with no plan, or a plan with no level, counts as NoLevel.
        var level = _spatial.Plans.OfPaper(paperId)?.Level;

        if (level is null) return SheetFloor.NoLevel;

        // Only the first plan of a level among the given sheets is its Floor; other plans of that
        // level are NotFirstPlan.
        return _spatial.Plans.FirstOf(level, _papers)?.PaperId == paperId ? SheetFloor.Floor : SheetFloor.NotFirstPlan;
    }

    /// <summary>
    /// Конец кабеля в размещении <paramref name="place"/> на первом плане его уровня; null, когда размещение не на таком плане.
    /// </summary>
    public PlacedEnd? EndOf(Prisarix.ObjectLib.Spatial.SpatialKey place)
        => _sheetOfPlace.TryGetValue(place, out var sheet) ? sheet.End : null;

    /// <summary>
    /// Лист размещения <paramref name="place"/> — первый план его уровня среди листов; null, когда такого листа нет.
    /// </summary>
    public int? PaperOf(Prisarix.ObjectLib.Spatial.SpatialKey place)
        => _sheetOfPlace.TryGetValue(place, out var sheet) ? sheet.PaperId : null;

    /// <summary>Размещения каждого уровня с его первым планом среди листов.</summary>
    private static ConstantDictionary<Prisarix.ObjectLib.Spatial.SpatialKey, SheetPlace> SheetOfPlace(
        SpatialModel spatial, ImmutableArray<int> papers)
    {
        var builder = ConstantDictionary.CreateBuilder<Prisarix.ObjectLib.Spatial.SpatialKey, SheetPlace>();

        // Levels are walked in order and TryAdd keeps the first entry, so a place seen on several
        // levels belongs to the earliest.
        foreach (DbSpatialLevel level in spatial.Levels.InOrder)
        {
            var floor = spatial.Plans.FirstOf(level, papers);
            // A level with no plan among the given sheets adds no places.
            if (floor is null) continue;

            var plan = PlanFloor.Of(spatial, floor);
            // A plan that gives no floor is skipped with all its places.
            if (plan is null) continue;

            foreach (var place in spatial.Places.On(level))
                builder.TryAdd(Prisarix.ObjectLib.Spatial.SpatialKey.Of(place), new SheetPlace(floor.PaperId, new PlacedEnd(place, plan)));
        }

        return builder.MoveToConstant();
    }

    /// <summary>Лист размещения и конец кабеля на нем.</summary>
    private readonly record struct SheetPlace(int PaperId, PlacedEnd End);
}
